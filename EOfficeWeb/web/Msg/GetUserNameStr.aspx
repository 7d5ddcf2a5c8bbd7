<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_GetUserNameStr.aspx.cs" Inherits="Msg_GetUserNameStr" %>
