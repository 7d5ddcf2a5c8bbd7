<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="News_DownLoad.aspx.cs" Inherits="News_DownLoad" %>
