<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetDDLTwoStr.aspx.cs" Inherits="eoffice.Resource.Resource_GetDDLTwoStr" %>
