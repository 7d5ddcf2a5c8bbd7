<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Vote_Add_Vote.aspx.cs" Inherits="Vote_Add_Vote" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>发布投票</title>
    <script type="text/javascript">
        function SelectReceiver() {
            window.open('SelectReceiver.aspx', 'SelectReceiver', 'width=560,height=320,scrollbars=yes');
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <table width="98%" border="1" cellpadding="3" cellspacing="0" align="center" style="font-size:12px">
        <tr><td colspan="2" bgcolor="#e8f4ff"><b>发布投票</b></td></tr>
        <tr>
            <td width="120">投票主题：</td>
            <td><asp:TextBox ID="Theme_text" runat="server" Width="400px"></asp:TextBox></td>
        </tr>
        <tr>
            <td>投票选项：</td>
            <td>
                <asp:TextBox ID="Item_text" runat="server" Width="300px"></asp:TextBox>
                <asp:TextBox ID="TextBox1" runat="server" style="display:none"></asp:TextBox>
                <asp:Button ID="Button1" runat="server" Text="增加选项" OnClick="Button1_Click1" />
                <asp:Button ID="Button2" runat="server" Text="删除选项" OnClick="Button2_Click" /><br />
                <asp:ListBox ID="ListBox1" runat="server" Width="400px" Rows="6" AutoPostBack="true" OnSelectedIndexChanged="Index_Changed"></asp:ListBox>
            </td>
        </tr>
        <tr>
            <td>投票类型：</td>
            <td>
                <asp:DropDownList ID="DropDownList1" runat="server">
                    <asp:ListItem Value="单选模式">单选模式</asp:ListItem>
                    <asp:ListItem Value="多选模式">多选模式</asp:ListItem>
                </asp:DropDownList>
                <asp:DropDownList ID="DropDownList2" runat="server">
                    <asp:ListItem Value="记名投票">记名投票</asp:ListItem>
                    <asp:ListItem Value="不记名投票">不记名投票</asp:ListItem>
                </asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td>允许评论：</td>
            <td>
                <asp:RadioButton ID="YesRadioButton" runat="server" GroupName="Comments" Text="是" Checked="true" />
                <asp:RadioButton ID="NoRadiobutton" runat="server" GroupName="Comments" Text="否" />
            </td>
        </tr>
        <tr>
            <td>截止日期：</td>
            <td>
                <cc1:InputCalendar ID="date_txt" runat="server" />（yyyy-MM-dd）
                <asp:CheckBox ID="CheckBox1" runat="server" Text="不限制日期" />
            </td>
        </tr>
        <tr>
            <td>投票对象：</td>
            <td>
                <asp:CheckBox ID="cbAll" runat="server" Text="所有人" />
                <input type="text" id="txtUserName" name="txtUserName" value="<%=receiverRealNames %>" readonly="readonly" size="50" />
                <input type="hidden" id="txtUserID" name="txtUserID" value="<%=receiverUserIDs %>" />
                <a href="javascript:SelectReceiver();">选择人员</a>
                <a href="javascript:void(0);" onclick="document.getElementById('txtUserName').value='';document.getElementById('txtUserID').value='';">清空</a>
            </td>
        </tr>
        <tr>
            <td colspan="2" align="center">
                <asp:Button ID="Add_bt" runat="server" Text="发布投票" OnClick="Button1_Click" />
                <asp:Button ID="Canel_bt" runat="server" Text="取消" OnClick="Canel_bt_Click" />
            </td>
        </tr>
    </table>
    </form>
</body>
</html>
