<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetUserNameStr.ashx.cs" Inherits="Document_GetUserNameStr" %>
