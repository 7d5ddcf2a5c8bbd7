<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetDDLTwoStr.aspx.cs" Inherits="Email_GetDDLTwoStr" %>
