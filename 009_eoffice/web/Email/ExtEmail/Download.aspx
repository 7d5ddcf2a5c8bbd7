<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DownLoad.3.aspx.cs" Inherits="Email_ExtEmail_DownLoad" %>
