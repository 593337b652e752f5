<%@ Application Codebehind="Global.asax.cs" Inherits="DMS.Global" Language="C#" %>
