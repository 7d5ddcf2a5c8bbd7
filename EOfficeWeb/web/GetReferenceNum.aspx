<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetReferenceNum.aspx.cs" Inherits="GetReferenceNum" %>
