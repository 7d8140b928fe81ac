<%@ Control Language="C#" %>
<%-- Default details related articles template of the Default theme. --%>
