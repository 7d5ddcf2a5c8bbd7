<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="News_ImgUpload.aspx.cs" Inherits="News_ImgUpload" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>插入图片</title>
</head>
<body style="font-size:12px;margin:4px">
    <form id="form1" runat="server" enctype="multipart/form-data">
    <table cellpadding="1" cellspacing="0" border="0" style="font-size:12px">
        <tr>
            <td><asp:Label ID="Label6" runat="server" Text="图片："></asp:Label></td>
            <td colspan="3"><input type="file" id="iFile" runat="server" size="30" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="iFile" ErrorMessage="请选择图片" Display="Dynamic"></asp:RequiredFieldValidator>
                <asp:Label ID="msg" runat="server" ForeColor="Red" Visible="false"></asp:Label></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label1" runat="server" Text="说明："></asp:Label></td>
            <td><input type="text" id="iAlt" runat="server" size="12" /></td>
            <td><asp:Label ID="Label3" runat="server" Text="对齐："></asp:Label></td>
            <td><asp:DropDownList ID="iAlign" runat="server">
                    <asp:ListItem Value="">默认</asp:ListItem>
                    <asp:ListItem Value="left">左</asp:ListItem>
                    <asp:ListItem Value="right">右</asp:ListItem>
                    <asp:ListItem Value="middle">中</asp:ListItem>
                    <asp:ListItem Value="top">上</asp:ListItem>
                    <asp:ListItem Value="bottom">下</asp:ListItem>
                </asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label4" runat="server" Text="边框："></asp:Label></td>
            <td><input type="text" id="iBorder" runat="server" size="3" />
                <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="iBorder" Type="Integer" MinimumValue="0" MaximumValue="99" ErrorMessage="0-99" Display="Dynamic"></asp:RangeValidator></td>
            <td><asp:Label ID="Label5" runat="server" Text="边距："></asp:Label></td>
            <td>水平<input type="text" id="iHspace" runat="server" size="3" />
                <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="iHspace" Type="Integer" MinimumValue="0" MaximumValue="999" ErrorMessage="0-999" Display="Dynamic"></asp:RangeValidator>
                垂直<input type="text" id="iVspace" runat="server" size="3" />
                <asp:RangeValidator ID="RangeValidator3" runat="server" ControlToValidate="iVspace" Type="Integer" MinimumValue="0" MaximumValue="999" ErrorMessage="0-999" Display="Dynamic"></asp:RangeValidator></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label2" runat="server" Text=""></asp:Label></td>
            <td colspan="3"><input type="submit" id="Button1" runat="server" causesvalidation="false" value="上传并插入" onserverclick="Button1_ServerClick" />
                <input type="button" value="关 闭" onclick="window.close();" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
