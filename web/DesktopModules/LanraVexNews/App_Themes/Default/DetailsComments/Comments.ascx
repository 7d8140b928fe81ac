<%@ Control Language="C#" %>
<%-- Default details comments template of the Default theme. --%>
