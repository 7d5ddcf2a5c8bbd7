<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CloseWin.aspx.cs" Inherits="CloseWin" %>
