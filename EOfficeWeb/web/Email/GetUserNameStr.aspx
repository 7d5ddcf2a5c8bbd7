<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetUserNameStr.aspx.cs" Inherits="Email_GetUserNameStr" %>
