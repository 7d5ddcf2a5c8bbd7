<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReadImage.aspx.cs" Inherits="Archives_ReadImage" %>
