<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="All_Vote.aspx.cs" Inherits="Management_All_Vote" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>投票管理</title>
    <script type="text/javascript">
        function SelectReceiver() {
            window.open('SelectReceiver.aspx', 'SelectReceiver', 'width=560,height=320,scrollbars=yes');
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <div style="font-size:12px">
    <b>正在进行的投票</b>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" Width="98%" CellPadding="3">
        <Columns>
            <asp:BoundField DataField="Vote_Theme" HeaderText="投票主题" />
            <asp:BoundField DataField="Vote_Pattern" HeaderText="投票类型" />
            <asp:BoundField DataField="Release_person" HeaderText="发布人" />
            <asp:BoundField DataField="Release_date" HeaderText="发布日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Expired_date" HeaderText="截止日期" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("Vote_ID") %>' OnClick="LinkButton1_Click">查看结果</asp:LinkButton>
                    <asp:LinkButton ID="LinkButton2" runat="server" CommandArgument='<%# Eval("Vote_ID") %>' OnClick="LinkButton2_Click">编辑</asp:LinkButton>
                    <asp:LinkButton ID="LinkButton3" runat="server" CommandArgument='<%# Eval("Vote_ID") %>' OnClick="LinkButton3_Click" OnClientClick="return confirm('确定删除此投票吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    <b>已结束的投票</b>
    <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="False" Width="98%" CellPadding="3">
        <Columns>
            <asp:BoundField DataField="Vote_Theme" HeaderText="投票主题" />
            <asp:BoundField DataField="Vote_Pattern" HeaderText="投票类型" />
            <asp:BoundField DataField="Release_person" HeaderText="发布人" />
            <asp:BoundField DataField="Release_date" HeaderText="发布日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Expired_date" HeaderText="截止日期" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <a href='ResultOver.aspx?Vote_ID=<%# Eval("Vote_ID") %>'>查看结果</a>
                    <asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("Vote_ID") %>' OnClick="LinkButton1_Click1">编辑</asp:LinkButton>
                    <asp:LinkButton ID="LinkButton3" runat="server" CommandArgument='<%# Eval("Vote_ID") %>' OnClick="LinkButton3_Click1" OnClientClick="return confirm('确定删除此投票吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation2" runat="server" />
    <table width="98%" border="1" cellpadding="3" cellspacing="0" align="center" style="font-size:12px">
        <tr><td colspan="2" bgcolor="#e8f4ff"><b>编辑投票</b></td></tr>
        <tr>
            <td width="120">投票主题：</td>
            <td><asp:TextBox ID="Theme_text" runat="server" Width="400px"></asp:TextBox></td>
        </tr>
        <tr>
            <td>投票选项：</td>
            <td>
                <asp:TextBox ID="Item_text" runat="server" Width="300px"></asp:TextBox>
                <asp:TextBox ID="TextBox1" runat="server" style="display:none"></asp:TextBox>
                <asp:Button ID="Button1" runat="server" Text="增加选项" OnClick="Button1_Click1" Visible="false" />
                <asp:Button ID="Button2" runat="server" Text="删除选项" OnClick="Button2_Click" Visible="false" /><br />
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
                <asp:Button ID="Update_bt" runat="server" Text="更新投票" OnClick="Button1_Click" />
                <asp:Button ID="Canel_bt" runat="server" Text="取消" OnClick="Canel_bt_Click" />
            </td>
        </tr>
    </table>
    </div>
    </form>
</body>
</html>
