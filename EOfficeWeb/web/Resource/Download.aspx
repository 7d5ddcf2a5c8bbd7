<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DownLoad.aspx.cs" Inherits="eoffice.Resource.Resource_DownLoad" %>
