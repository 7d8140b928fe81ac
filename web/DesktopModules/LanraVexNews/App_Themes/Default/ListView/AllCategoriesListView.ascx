<%@ Control Language="C#" %>
<%-- Default category catalog template of the Default theme. --%>
