<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LoginPicSet.aspx.cs" Inherits="LoginPicSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>登录图片设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server" enctype="multipart/form-data">
    <table>
        <tr><td>单位：</td><td><asp:DropDownList ID="ddlUnits" runat="server"></asp:DropDownList></td></tr>
        <tr><td>开始日期：</td><td>
            <asp:DropDownList ID="ddlMonthBegin" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMonthBegin_SelectedIndexChanged">
                <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem>
                <asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem>
                <asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem>
            </asp:DropDownList>月
            <asp:DropDownList ID="ddlDayBegin" runat="server"></asp:DropDownList>日</td></tr>
        <tr><td>结束日期：</td><td>
            <asp:DropDownList ID="ddlMonthEnd" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMonthEnd_SelectedIndexChanged">
                <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem>
                <asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem>
                <asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem>
            </asp:DropDownList>月
            <asp:DropDownList ID="ddlDayEnd" runat="server"></asp:DropDownList>日</td></tr>
        <tr><td>图片：</td><td><input id="File1" type="file" runat="server" />（GIF、JPG、BMP，不大于2M）</td></tr>
        <tr><td colspan="2"><asp:Button ID="btnSubmint" runat="server" Text="设 置" OnClick="btnSubmint_Click" /></td></tr>
    </table>
    <asp:GridView ID="gvLoginPic" runat="server" AutoGenerateColumns="false" CellPadding="3">
        <Columns>
            <asp:BoundField DataField="PicName" HeaderText="图片" />
            <asp:TemplateField HeaderText="开始日期">
                <ItemTemplate><%# GetStr(Eval("BeginDate").ToString()) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="结束日期">
                <ItemTemplate><%# GetStr(Eval("EndDate").ToString()) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbView" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbView_Command">查看</asp:LinkButton>
                    <asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
