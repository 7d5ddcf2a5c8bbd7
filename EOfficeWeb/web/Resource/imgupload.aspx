<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ImgUpload.aspx.cs" Inherits="Resource_ImgUpload" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>插入图片</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server" enctype="multipart/form-data">
    图片：<input type="file" id="iFile" runat="server" /><br />
    说明：<input type="text" id="iAlt" runat="server" style="width:80px" />
    对齐：<asp:DropDownList ID="iAlign" runat="server">
        <asp:ListItem Value="">默认</asp:ListItem><asp:ListItem>left</asp:ListItem><asp:ListItem>right</asp:ListItem><asp:ListItem>middle</asp:ListItem>
    </asp:DropDownList><br />
    边框：<input type="text" id="iBorder" runat="server" style="width:30px" />
    水平间距：<input type="text" id="iHspace" runat="server" style="width:30px" />
    垂直间距：<input type="text" id="iVspace" runat="server" style="width:30px" />
    <input type="submit" id="Button1" runat="server" value="上 传" onserverclick="Button1_ServerClick" />
    <asp:Label ID="msg" runat="server" ForeColor="Red" Visible="false"></asp:Label>
    </form>
</body>
</html>
