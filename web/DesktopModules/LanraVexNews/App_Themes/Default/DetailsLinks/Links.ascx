<%@ Control Language="C#" %>
<%-- Default details links template of the Default theme. --%>
