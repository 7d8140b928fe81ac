<%@ Control Language="C#" %>
<%-- Default article list template of the Default theme. --%>
