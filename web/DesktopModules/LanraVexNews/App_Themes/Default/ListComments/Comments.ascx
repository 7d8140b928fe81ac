<%@ Control Language="C#" %>
<%-- Default comments template of the Default theme. --%>
