<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Email_ExtEmail_DownLoad.aspx.cs" Inherits="Email_ExtEmail_DownLoad" %>
