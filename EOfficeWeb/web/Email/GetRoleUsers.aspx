<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetRoleUsers.aspx.cs" Inherits="Email_GetRoleUsers" %>
