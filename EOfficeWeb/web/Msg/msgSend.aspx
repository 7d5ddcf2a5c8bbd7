<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="msgSend.aspx.cs" Inherits="MsgSend" EnableViewState="false" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>消息发送</title>
    <link href="EMail/images/pageimages/Email.css" rel="stylesheet" type="text/css" />
     <script type="text/javascript">
    document.onkeydown=function(){
      if(event.keyCode==13)
        {
        document.getElementById("btnSend").click();
        }
    }
    
    window.onload=function(){
       document.getElementById("txtContent").focus();
    }
    
    function GetLen()
    {
       var len=document.getElementById("txtContent").value.length;
       document.getElementById("lblLen").innerHTML=len.toString();
    }
    
    </script>
</head>
<body topmargin="0" leftmargin="0" scroll="no" >
    <form id="form1" runat="server">
    <table width="100%" border="0" cellpadding="0" cellspacing="0" class="maillist">
        <tr>
            <td width="21%">
                <asp:Label ID="lblLReceiver" runat="server" Text="收件人："></asp:Label>&nbsp;</td>
                <td width="79%">
                <asp:TextBox ID="TextBox1" runat="server" ReadOnly="True" Width="350px"></asp:TextBox></td>
        </tr>
        <tr>
            <td width="21%">
                <asp:Label ID="lblContent" runat="server" Text="短信内容："></asp:Label>&nbsp;</td>
            <td>
                <asp:TextBox ID="txtContent" runat="server" Width="350px" 
                    TextMode="MultiLine" Height="200px"></asp:TextBox>
                </td>
        </tr>
        <tr>
            <td height="23" width="21%">
                &nbsp;</td>
            <td>
                <table width="100%" border="0">
                    <tr>
                        <td width="85%">
                        </td>
                        <td width="5%">
                            <asp:Button ID="btnSend" runat="server" onclick="btnSend_Click" 
                                style="font-size: 9pt" Text="确定" /></td>
                        <td width="10%">
                            <asp:Button ID="btnReturn" runat="server" Text="返回" onclick="btnReturn_Click" 
                                 style="font-size: 9pt" /></td>
                    </tr>
                </table>
            </td>
        </tr>
    </table>
    </form>
</body>
</html>
