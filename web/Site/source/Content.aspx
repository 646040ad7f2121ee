<%-- Placeholder: the sites' public pages are not part of this code. AddSite copies this page into each new site. --%>
<%@ Page Language="C#" %>
