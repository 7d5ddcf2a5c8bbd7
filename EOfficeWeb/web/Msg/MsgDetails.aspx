<%@ Page Language="C#" AutoEventWireup="true"  EnableViewState="false"
    CodeBehind="MsgDetails.aspx.cs" Debug="true" Inherits="MsgDetails" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <link href="../images/pageImages/Email.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function CheckAll(spanChk,strChildName)   
        {       
            var oItem=spanChk.children; 
			var objCheckBoxArray=document.getElementsByName(strChildName); 
			for(var i=0;i<objCheckBoxArray.length;i++) 
			{ 
				 objCheckBoxArray[i].checked=oItem.checkAllBox.checked; 
			} 
        }
        
        function YesRead(senderid,receiverid)
        {
            location.href="msgSend.aspx?receiverid="+senderid;
        }

    </script>
</head>
<body topmargin="0" leftmargin="0" scroll="yes">
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server">
    </asp:ScriptManager>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:DataList ID="DataList1" runat="server">
                <ItemTemplate>
            <table width="100%" border="0" cellpadding="0" cellspacing="0" class="MSGBorder">
                <tr>
                    <td>
                        <table width="100%" border="0" cellpadding="0" cellspacing="0">
                            <tr>
                                <td width="2%">
                                    <input name="chkSelect" type="checkbox" value='<%#DataBinder.Eval(Container.DataItem,"MsgID")%>'
                                        class="text" />
                                </td>
                                <td align="left" width="10%">
                                    <%#DataBinder.Eval(Container.DataItem, "SendTime")%> </td>
                                    <td width="20%">
                                        <%#ReturnRealName((int)DataBinder.Eval(Container.DataItem, "SenderID"))%></td>
                                <td width="10%" align="right">
                                    应用系统：</td>
                                <td width="5%">
                                    <%#DataBinder.Eval(Container.DataItem, "ApplicationFrom")%></td>
                                <td width="10%" align="right">
                                    信息内容：</td>
                                <td width="25%">
                                    <%#DataBinder.Eval(Container.DataItem, "MsgContent")%></td>
                                <td align="right" width="13%">
                                    <%#DataBinder.Eval(Container.DataItem, "MsgID")%>
                                    <%#DataBinder.Eval(Container.DataItem, "SenderID")%>
                                    <%#DataBinder.Eval(Container.DataItem, "ReceiverID")%>
                                    &nbsp;
                                    <asp:LinkButton ID="LinkButton1" CommandArgument='<%#DataBinder.Eval(Container.DataItem,"MsgID")%>'
                                        OnCommand="LinkButton1_Command" ForeColor="White" runat="server">已阅读</asp:LinkButton></td>
                                <td align="right" width="14%">
                                <input id="yes" type="button" value="立刻回复" onclick='YesRead(<%#DataBinder.Eval(Container.DataItem, "SenderID")%>,<%#DataBinder.Eval(Container.DataItem,"ReceiverID")%>)' />
                                    &nbsp;
                                    <asp:LinkButton ID="LinkButton3" runat="server" CommandArgument='<%#DataBinder.Eval(Container.DataItem, "MsgID")%>'
                                        OnCommand="LinkButton3_Command">删除</asp:LinkButton>
                                    &nbsp;
                                </td>
                                <td width="1%">
                                    &nbsp;</td>
                            </tr>
                        </table>
                    </td>
                </tr>
            </table>
            
                </ItemTemplate>
            </asp:DataList>
        </ContentTemplate>
    </asp:UpdatePanel>
    </form>
</body>
</html>
