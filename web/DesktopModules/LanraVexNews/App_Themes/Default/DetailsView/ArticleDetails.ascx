<%@ Control Language="C#" %>
<%-- Default article details template of the Default theme. --%>
