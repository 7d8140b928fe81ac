<%@ Control Language="C#" %>
<%-- Default details documents template of the Default theme. --%>
