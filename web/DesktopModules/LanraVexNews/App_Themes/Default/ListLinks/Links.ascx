<%@ Control Language="C#" %>
<%-- Default links template of the Default theme. --%>
