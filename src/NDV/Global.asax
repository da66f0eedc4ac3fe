<%@ Application Inherits="NDV.MvcApplication" Language="C#" %>
