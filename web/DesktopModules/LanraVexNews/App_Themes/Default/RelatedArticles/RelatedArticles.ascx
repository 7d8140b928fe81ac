<%@ Control Language="C#" %>
<%-- Default related articles template of the Default theme. --%>
