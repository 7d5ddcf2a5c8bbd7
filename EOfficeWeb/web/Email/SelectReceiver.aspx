<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectReceiver.aspx.cs" Inherits="Email_SelectReceiver" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
      <title>选人界面</title>
    <script type="text/javascript">
         function FromEStore(type)
         {
            var ReceiverControl;
            var ReceiverUnitsControl;
            switch(type)
            {
                case 1: {
                    ReceiverControl=document.getElementById('lblReceiver');
                    ReceiverUnitsControl=document.getElementById('lblReceiverUnits');
                    break;
                }
            }
             SelectMoreUser(ReceiverControl.innerText,document.getElementById("ddlUnits").value,ReceiverControl,ReceiverUnitsControl);
         }
         
        </script>
</head>
<body>
    <form id="Receiver" runat="server">
    <div>
    <table id="Table2" height="32" cellspacing="0" cellpadding="0" width="770" border="0">
					<tr>
						<td width="1%" align="left">
						    <asp:DropDownList ID="ddlUnits" runat="server">
                            </asp:DropDownList></td>
						<td 
                            valign="bottom" align="left"  width="5%">
						     <asp:DropDownList ID="listDept" runat="server">
                            </asp:DropDownList></td>
						<td 
                            valign="bottom" align="left"  width="5%">
						     <asp:DropDownList ID="listAccount" runat="server">
                            </asp:DropDownList></td>
						<td align="right" 
                width="10%"><img src="EMail/images/select.gif" alt="选人"  
                        style="cursor:hand;" onclick="javascript:FromEStore(1);" /></td>
					</tr>
				</table>
				<asp:Label ID="lblReceiver" runat="server"></asp:Label>
				<label id=lblReceiverUnits></label>
    </div>
    </form>
</body>
</html>
