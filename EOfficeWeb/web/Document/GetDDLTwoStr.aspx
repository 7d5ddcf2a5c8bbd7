<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Document_GetDDLTwoStr.aspx.cs" Inherits="Document_GetDDLTwoStr" %>
