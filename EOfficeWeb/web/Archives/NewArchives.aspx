<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NewArchives.aspx.cs" Inherits="Archives_NewArchives" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>人事档案</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server" enctype="multipart/form-data">
    <table width="100%" border="1" cellspacing="0" cellpadding="3">
        <tr><td colspan="4" align="center">人事档案</td></tr>
        <tr><td colspan="4">
            <asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                <Columns>
                    <asp:TemplateColumn>
                        <ItemTemplate><img src='<%# FormatURL(DataBinder.Eval(Container.DataItem, "ArchivesID")) %>' alt="照片" width="120" /></ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
            </asp:DataGrid></td></tr>
        <tr><td>用户编号：</td><td><asp:TextBox ID="txtUserID" runat="server" ReadOnly="true"></asp:TextBox></td><td>姓　名：</td><td><asp:TextBox ID="txtRealName" runat="server"></asp:TextBox></td></tr>
        <tr><td>性　别：</td><td><asp:TextBox ID="txtSex" runat="server"></asp:TextBox></td><td>照　片：</td><td><input type="file" id="personImage" runat="server" /></td></tr>
        <tr><td>编　号：</td><td><asp:TextBox ID="txtNumber" runat="server"></asp:TextBox></td><td>国　籍：</td><td><asp:TextBox ID="txtNationality" runat="server"></asp:TextBox></td></tr>
        <tr><td>身份证号：</td><td><asp:TextBox ID="txtIDCard" runat="server"></asp:TextBox></td><td>籍　贯：</td><td><asp:TextBox ID="txtNativePlace" runat="server"></asp:TextBox></td></tr>
        <tr><td>婚姻状况：</td><td><asp:TextBox ID="txtStatusOfMarry" runat="server"></asp:TextBox></td><td>学　历：</td><td><asp:TextBox ID="txtEducationalLevel" runat="server"></asp:TextBox></td></tr>
        <tr><td>专　业：</td><td><asp:TextBox ID="txtSpeciality" runat="server"></asp:TextBox></td><td>毕业院校：</td><td><asp:TextBox ID="txtGraduatedWhere" runat="server"></asp:TextBox></td></tr>
        <tr><td>入职日期：</td><td><asp:TextBox ID="txtInDeptDate" runat="server"></asp:TextBox></td><td>部　门：</td><td><asp:TextBox ID="txtDept" runat="server"></asp:TextBox></td></tr>
        <tr><td>职　务：</td><td><asp:TextBox ID="txtDuty" runat="server"></asp:TextBox></td><td>政治面貌：</td><td><asp:TextBox ID="txtStatusOfPolitics" runat="server"></asp:TextBox></td></tr>
        <tr><td>家庭住址：</td><td><asp:TextBox ID="txtAddressOfHome" runat="server"></asp:TextBox></td><td>家庭电话：</td><td><asp:TextBox ID="txtPhoneOfHome" runat="server"></asp:TextBox></td></tr>
        <tr><td>电子邮件：</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td><td></td><td></td></tr>
        <tr><td>学习培训情况：</td><td colspan="3"><asp:TextBox ID="txtStatusOfEducational" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
        <tr><td>工作经历：</td><td colspan="3"><asp:TextBox ID="txtExperiencOfWork" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
        <tr><td>社会关系：</td><td colspan="3"><asp:TextBox ID="txtRelationOfSociety" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
        <tr><td>奖惩情况：</td><td colspan="3"><asp:TextBox ID="txtRecordOfEncouragement" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
        <tr><td>任职情况：</td><td colspan="3"><asp:TextBox ID="txtStatusOfDuty" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
        <tr><td>培训记录：</td><td colspan="3"><asp:TextBox ID="txtRecordOftrain" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
        <tr><td>备　注：</td><td colspan="3"><asp:TextBox ID="txtCMemo" runat="server" MaxLength="16"></asp:TextBox></td></tr>
        <tr><td colspan="4" align="center">
            <asp:Button ID="btnSubmint" runat="server" Text="档案入库" OnClick="btnSubmint_Click" />
            <asp:Button ID="btnModify" runat="server" Text="修 改" OnClick="btnModify_Click" />
            <asp:Button ID="Button1" runat="server" Text="返 回" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
