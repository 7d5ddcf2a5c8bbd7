<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_GetDDLTwoStr.aspx.cs" Inherits="Msg_GetDDLTwoStr" %>
