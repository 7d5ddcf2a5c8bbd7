<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentSave.aspx.cs" Inherits="DocumentFlow_DocumentSave" %>
