<%@ Control Language="C#" %>
<%-- Default documents template of the Default theme. --%>
