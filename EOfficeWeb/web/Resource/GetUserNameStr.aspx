<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetUserNameStr.aspx.cs" Inherits="eoffice.Resource.Resource_GetUserNameStr" %>
