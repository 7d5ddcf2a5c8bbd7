<%@ Page Language="C#" %>
<%@ Register TagPrefix="atlas" Namespace="Microsoft.Web.UI" Assembly="Microsoft.Web.UI" %>
<script runat="server">
protected void Button1_Click(object s, EventArgs e) { Label1.Text = "clicked " + DateTime.Now.Ticks; }
protected void lb2_Command(object s, CommandEventArgs e) { Response.Redirect("Release.aspx?sel=2&articleid=" + e.CommandArgument); }
</script>
<html><head runat="server"><title>p</title></head><body>
<form id="form1" runat="server">
<atlas:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<atlas:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<asp:Label ID="Label1" runat="server" Text="start" /><asp:Button ID="Button1" runat="server" Text="go" OnClick="Button1_Click" /><asp:LinkButton ID="lb2" runat="server" OnCommand="lb2_Command" CommandArgument="5">r</asp:LinkButton>
</ContentTemplate></atlas:UpdatePanel>
</form></body></html>
