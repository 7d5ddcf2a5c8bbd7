/*
 * Renders a rich-text editor as a server control: on browsers that pass IsMshtmlEditorCapable it
 * emits a hidden input holding the stored text, three toolbar rows, an editing iframe and mode
 * tabs, and on other browsers it emits a fixed notice table. OnInit must run first. It reads
 * SoldeBex/alpha1.xml into alLang and Charset. HtmlContent then uses alLang by position for every
 * label and tooltip, and Charset to choose the font list. CreateChildControls adds that markup and
 * then calls AddClientScript, which loads edit.js and wires the client functions the markup calls.
 * On postback, LoadPostData copies the hidden field's posted value into the view-state Text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace SoldeBex
{
	/// <summary>
	/// TALVADOR 的摘要说明。
	/// </summary>
	public class TALVADOR : System.Web.UI.Control,System.Web.UI.INamingContainer,System.Web.UI.IPostBackDataHandler,System.Web.UI.IPostBackEventHandler{
		
		/// <summary>
		/// Upper-cased encoding from the XML declaration of alpha1.xml. It stays null when the file
		/// has no declaration and the property is never set, and in that case the Chinese font
		/// options are left out.
		/// </summary>
		private string _charset;
		/// <summary>
		/// Adds the separator and the three media buttons, tooltips alLang[25] to alLang[27], to
		/// the second toolbar row.
		/// </summary>
		private bool _mediaButton;
		private bool _newsButton;
		/// <summary>
		/// When set, the client is told to filter script through the TALVADOR_filterScript flag.
		/// The filtering itself happens in edit.js.
		/// </summary>
		private bool _filterScript;
		/// <summary>
		/// Text nodes of alpha1.xml in document order. HtmlContent indexes them from 0 to 42, so
		/// reordering the XML moves labels between buttons. A list that is too short makes the
		/// ArrayList indexer throw while the markup is built.
		/// </summary>
		private System.Collections.ArrayList alLang;
		/// <summary>
		/// When not null, this string is used verbatim as the onclick of an extra upload button. An
		/// empty string still adds the button.
		/// </summary>
		private string _uploadScript;
		/// <summary>
		/// 编辑器语言编码
		/// </summary>
		public string Charset{
			// A value set here before OnInit is overwritten whenever alpha1.xml has an XML
			// declaration, because OnInit assigns the declaration's encoding to this property.
			set{
				_charset=value;
			}
			get{
				return _charset;
			}
		}
		/// <summary>
		/// 启用媒体文件上传功能
		/// </summary>
		public bool MediaButton{
			// Only read while HtmlContent builds the second toolbar row, so changing it after
			// child controls exist has no effect on that request's markup.
			set{
				_mediaButton=value;
			}
			get{
				return _mediaButton;
			}
		}
		/// <summary>
		/// 显示引用按钮
		/// </summary>
		public bool NewsButton{
			// Controls whether the quote button, with tooltip alLang[42], is appended to the third
			// toolbar row.
			set{
				_newsButton=value;
			}
			get{
				return _newsButton;
			}
		}
		/// <summary>
		/// 过滤脚本
		/// </summary>
		public bool FilterScript{
			// Read only by AddClientScript, which sets the client flag when this is true.
			set{
				_filterScript=value;
			}
			get{
				return _filterScript;
			}
		}
		/// <summary>
		/// 上传页面的功能
		/// </summary>
		public string UploadScript{
			// Used by HtmlContent both as the on/off switch for the upload button (null means no
			// button) and as its click script.
			set{
				_uploadScript=value;
			}
			get{
				return _uploadScript;
			}
		}

		/// <summary>
		/// 是否支持
		/// </summary>
		public bool IsMshtmlEditorCapable
		{
			// True only when the browser name contains "IE" in any case, the major version is 5 or
			// more, and the platform string is exactly WinNT, WinXP or Win2000. For example, IE 6
			// on WinXP gives true, while IE 6 on Win98 gives false and gets the downlevel table.
			get{
				bool retVal;
				try{
					HttpBrowserCapabilities browser = Page.Request.Browser;
					retVal = (( (browser.Browser.ToUpper().IndexOf("IE") > -1) && (browser.MajorVersion >= 5) && ( (browser.Platform == "WinNT") || (browser.Platform == "WinXP") || (browser.Platform == "Win2000"))));
				}
				catch{
					retVal = false;
				}
				return retVal;
			}
		}
		
		/// <summary>
		/// Matches the ID given to the editing iframe in HtmlContent, so both strings must change
		/// together.
		/// </summary>
		public string IframeID
		{
			get{
				return "TALVADOR_Composition";
			}
		}

		/// <summary>
		/// Backed by view state, so the value set on one request is still there on the next
		/// postback for LoadPostData to compare against.
		/// </summary>
		public string Text
		{
			get{
				return(ViewStateText);
			}
			set{
				ViewState["Text"] = value;
			}
		}

		/// <summary>
		/// Never returns null. A missing or null entry reads as "", which keeps the Equals call in
		/// LoadPostData and the HtmlEncode call in HtmlContent away from null.
		/// </summary>
		private string ViewStateText
		{
			get{
				object o = ViewState["Text"];
				return((o == null) ? "" : (string) o);
			}
		}

		/// <summary>
		/// hiddenid is the name and id of the hidden input that HtmlContent wrote. The inline init
		/// and onsubmit calls pass it so client code can find that field.
		/// </summary>
		protected void AddClientScript(string hiddenid)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			// The script block is registered, not added as a child, so the page renders it near
			// the start of the form, ahead of the inline init literal, which needs the functions
			// from edit.js to be defined already.
			sb.Append("<script src=\"SoldeBex/edit.js\" type=\"text/javascript\"></script>");
			// Added as a child literal, so it renders right after the editor markup that
			// CreateChildControls added just before it. Charset is passed as-is and becomes the
			// text null when it was never set.
			Controls.Add(new LiteralControl("<script language=\"javascript\">TALVADOR_InitDocument('"+hiddenid+"','"+Charset+"');</script>"));
			if(_filterScript) Controls.Add(new LiteralControl("<script language=\"javascript\">TALVADOR_filterScript=true;</script>"));
			// Both registrations use fixed keys, so with several editors on one page the
			// stylesheet link and edit.js are emitted only once.
			Page.RegisterClientScriptBlock("talvador_css","<link rel=\"STYLESHEET\" type=\"text/css\" href=\"SoldeBex/edit.css\">");
			Page.RegisterClientScriptBlock("talvador_script",sb.ToString());
			// Before the form submits, the iframe content is copied into the hidden field so that
			// the field's value reaches the server. The fixed key means only the first
			// registration on a page takes effect.
			Page.RegisterOnSubmitStatement("talvador_onsubmit","talvador_CopyData('"+hiddenid+"');");
		}
		protected override void CreateChildControls()
		{
			// The same hiddenid, the control's ID, is used in both branches, so LoadPostData finds
			// a field posted under that name whichever markup was sent.
			if(IsMshtmlEditorCapable)
			{
				// The editor markup must be added before AddClientScript's init script, so that
				// the hidden field and the iframe already exist in the page when
				// TALVADOR_InitDocument runs.
				Controls.Add(new LiteralControl(HtmlContent(ID)));
				AddClientScript(ID);
			}
			else
			{	//低端浏览器
				// No script is registered on this path, so no client function from edit.js is
				// referenced.
				Controls.Add(new LiteralControl(WriteDownlevelHtml(ID)));
			}
		}
		/// <summary>
		/// Compares the stored text with the value posted under the control's ID and not under
		/// postDataKey. A true return means the text changed and has already been stored.
		/// </summary>
		public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
		{
			string presentValue = ViewStateText;
			// Null when no field with this name was posted. Because presentValue is never null,
			// null counts as a change: Text is set to null, and it reads back as "".
			string postedValue = postCollection[base.ID];
			// Ordinal comparison, so a difference in case alone, for example "Hello" against
			// "hello", counts as a change and returns true.
			if (!presentValue.Equals(postedValue))
			{
				Text = postedValue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs before CreateChildControls needs alLang and Charset, which is why the language file
		/// is read here rather than during rendering.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// A relative path given to MapPath is resolved against the directory of the current
			// request, so alpha1.xml must sit under a SoldeBex folder next to the requesting page.
			// The relative script, style and image URLs in the markup work the same way.
			System.Xml. XmlTextReader xreader=new System.Xml.XmlTextReader(Page.Server.MapPath("SoldeBex/alpha1.xml"));
			// With no resolver, a DTD or external entity that the file refers to is not fetched
			// while it is read.
			xreader.XmlResolver=null;
			alLang=new	System.Collections.ArrayList();
			// Only Text nodes and the declaration are handled. Indentation between elements
			// arrives as Whitespace nodes and is skipped, so it never shifts the alLang indexes.
			while(xreader.Read())
			{
				switch(xreader.NodeType)
				{
					case System.Xml.XmlNodeType.Text:
						if(xreader.NodeType!=System.Xml.XmlNodeType.XmlDeclaration) alLang.Add(xreader.Value);
						break;
					case System.Xml.XmlNodeType.XmlDeclaration:
						// Positions the reader on the encoding attribute so that Value returns its
						// text, for example "gb2312", which then becomes "GB2312" for the exact
						// comparison in HtmlContent.
						xreader.MoveToAttribute("encoding");
						Charset=xreader.Value.ToUpper();
						break;
				}
				// Moves the reader back from the attribute to its node before the next Read. On
				// nodes that are not attributes this call leaves the position unchanged.
				xreader.MoveToElement();
			}
			// Close is reached only when the whole file reads without an exception.
			xreader.Close();
		}
		
		/// <summary>
		/// Changes surface only through Text: neither this method nor RaisePostDataChangedEvent
		/// raises an event.
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
		}
		public void RaisePostDataChangedEvent()
		{
		}

		/// <summary>
		/// Called on the downlevel path with the control's ID as hiddenid. It writes a hidden input
		/// of the same name so that the page has a field under the name LoadPostData reads.
		/// </summary>
		private string WriteDownlevelHtml(string hiddenid)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder ();
			sb.Append("<input type=\"hidden\" name=\""+hiddenid+"\" id=\""+hiddenid+"\" value=\"");
			// The value is always empty here. If LoadPostData runs after a post from this markup,
			// it replaces any stored text with "".
			sb.Append("\">");
			sb.Append("<table style='border:1px dotted #CCCCCC; font-size:9pt; font-family:arial;' bgcolor='#e9e9e9' width=300 height=130 border=0>");
			sb.Append("<tr height=30 bgcolor='#CCCCCC'><td align='center' ><span style='color:white;font-size:13pt;'><b>SoldeBex Control</b></span></td></tr>");
			sb.Append("<tr><td align='center'>您的浏览不支持本编辑器.</td></tr>");
			sb.Append("</table>");
			return(sb.ToString());
		}

		/// <summary>
		/// Builds the whole upwidth editor as one string in this order: hidden input, toolbar rows,
		/// iframe row, tab row. The toolbar controls, iframe and tabs call client functions by
		/// name, so those names must exist in edit.js.
		/// </summary>
		protected string HtmlContent(string hiddenid)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			sb.Append("<!--test11111111111111111111111111111111111111111111111111111111111111111111111111-->");
			// The value is encoded so that quotes and angle brackets in the stored text cannot end
			// the attribute. For example, a"b is written as a&quot;b and the browser restores a"b
			// when reading the field.
			sb.Append("<input type=\"hidden\" name=\""+hiddenid+"\" id=\""+hiddenid+"\" value=\"");
			// The stored text is fully HTML-encoded before it goes into the value attribute.
			sb.Append(Page.Server.HtmlEncode(ViewStateText));
			sb.Append("\">");
			//编辑器外部框架
			sb.Append("<table ID='TALVADOR_Container' class=\"TALVADOR_Body\" width=650 height=400 cellpadding=3 cellspacing=0 border=0>\n");
			sb.Append("<tr id=\"TALVADOR_Toolbars\">\n");
			/**************************************棵煞数奔滨********************
				按扭排列方式				
				1 先上下排
				2 每行内的按扭从左至右排列
			*************************************************/
			sb.Append("<td>\n");//工具条

			//第一行
			sb.Append("<table cellpadding=0 cellspacing=0>\n");
			sb.Append("<tr class=\"yToolbar\"><td>\n");//toolbar1
			// Each option value is an encoded tag that the browser decodes, for example &lt;H1&gt;
			// becomes <H1>. The select element itself is passed to the client handler together
			// with the FormatBlock command.
			sb.Append("<select ID=\"TALVADOR_formatSelect\" class=\"TALVADOR_TBGen\" onchange=\"TALVADOR_doSelectClick('FormatBlock',this)\" style=\"font: icon; width: 80px;\">\n");
			// This first option has no value and shows the heading text from the language file.
			sb.Append("	<option>"+alLang[0]+"</option>\n");
			sb.Append("	<option VALUE=\"&lt;P&gt;\">Normal\n");
			sb.Append("	<option VALUE=\"&lt;H1&gt;\">Heading 1\n");
			sb.Append("	<option VALUE=\"&lt;H2&gt;\">Heading 2\n");
			sb.Append("	<option VALUE=\"&lt;H3&gt;\">Heading 3\n");
			sb.Append("	<option VALUE=\"&lt;H4&gt;\">Heading 4\n");
			sb.Append("	<option VALUE=\"&lt;H5&gt;\">Heading 5\n");
			sb.Append("	<option VALUE=\"&lt;H6&gt;\">Heading 6\n");
			sb.Append("	<option VALUE=\"&lt;H7&gt;\">Heading 7\n");
			sb.Append("	<option VALUE=\"&lt;PRE&gt;\">Formatted\n");
			sb.Append("	<option VALUE=\"&lt;ADDRESS&gt;\">Address\n");
			sb.Append("</select>\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[1]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_foreColor();\">\n");//btn1
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/fgcolor.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[2]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_backColor();\">\n");
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/fbcolor.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td>\n");
			sb.Append("<select language=\"javascript\" class=\"TALVADOR_TBGen\" id=\"FontName\" onchange=\"TALVADOR_format('fontname',this[this.selectedIndex].value);\"> \n");
			sb.Append("<option class=\"heading\" selected>"+alLang[3]+"\n");
			// Exact match only, which relies on OnInit having upper-cased the encoding. A Charset
			// set in any other form, such as "gb2312" set after OnInit, leaves out these eight
			// font names.
			if(Charset=="GB2312")
			{
				sb.Append("<option value=\"宋体\">宋体\n");
				sb.Append("<option value=\"黑体\">黑体\n");
				sb.Append("<option value=\"楷体_GB2312\">楷体\n");
				sb.Append("<option value=\"仿宋_GB2312\">仿宋\n");
				sb.Append("<option value=\"隶书\">隶书\n");
				sb.Append("<option value=\"幼圆\">幼圆\n");
				sb.Append("<option value=\"新宋体\">新宋体\n");
				sb.Append("<option value=\"细明体\">细明体\n");
			}
			sb.Append("<option value=\"Arial\">Arial\n");
			sb.Append("<option value=\"Arial Black\">Arial Black\n");
			sb.Append("<option value=\"Arial Narrow\">Arial Narrow\n");
			sb.Append("<option value=\"Bradley Hand ITC\">Bradley Hand ITC\n");
			sb.Append("<option value=\"Brush Script	MT\">Brush Script MT\n");
			sb.Append("<option value=\"Century Gothic\">Century Gothic\n");
			sb.Append("<option value=\"Comic Sans MS\">Comic Sans MS\n");
			sb.Append("<option value=\"Courier\">Courier\n");
			sb.Append("<option value=\"Times New Roman\">Times New Roman\n");
			sb.Append("<option value=\"Viner Hand ITC\">Viner Hand ITC\n");
			sb.Append("<option value=\"Verdana\">Verdana\n");
			sb.Append("<option value=\"Courier New\">Courier New\n");
			sb.Append("<option value=\"MS Sans Serif\">MS Sans Serif\n");
			sb.Append("<option value=\"Script\">Script\n");
			sb.Append("<option value=\"System\">System\n");
			sb.Append("<option value=\"Wide Latin\">Wide Latin\n");
			sb.Append("<option value=\"Wingdings\">Wingdings</option>\n");
			sb.Append("</select>\n");
			sb.Append("<select language=\"javascript\" class=\"TALVADOR_TBGen\" id=\"FontSize\" onchange=\"TALVADOR_format('fontsize',this[this.selectedIndex].value);\">\n");
			sb.Append("<option class=\"heading\" selected>"+alLang[4]+"\n");
			sb.Append("<option value=\"1\">1\n");
			sb.Append("<option value=\"2\">2\n");
			sb.Append("<option value=\"3\">3\n");
			sb.Append("<option value=\"4\">4\n");
			sb.Append("<option value=\"5\">5\n");
			sb.Append("<option value=\"6\">6\n");
			sb.Append("<option value=\"7\">7</option>\n");
			sb.Append("</select>\n");
			// The handler passes the chosen option's displayed text rather than its value, then
			// resets the selection to the heading. This makes choosing the same symbol twice fire
			// onchange again.
			sb.Append("<select class=\"TALVADOR_TBGen\" onchange=\"TALVADOR_InsertSymbol(this[this.selectedIndex].innerText);this.selectedIndex=0;\">\n");
			sb.Append("<option selected=\"selected\">"+alLang[5]+"</option>\n");
			sb.Append("<option value=\"&amp;#162;\">&#162;</option>\n");
			sb.Append("<option value=\"&amp;#163;\">&#163;</option>\n");
			sb.Append("<option value=\"&amp;#164;\">&#164;</option>\n");
			sb.Append("<option value=\"&amp;#165;\">&#165;</option>\n");
			sb.Append("<option value=\"&amp;#166;\">&#166;</option>\n");
			sb.Append("<option value=\"&amp;#167;\">&#167;</option>\n");
			sb.Append("<option value=\"&amp;#169;\">&#169;</option>\n");
			sb.Append("<option value=\"&amp;#174;\">&#174;</option>\n");
			sb.Append("<option value=\"&amp;#176;\">&#176;</option>\n");
			sb.Append("<option value=\"&amp;#177;\">&#177;</option>\n");
			sb.Append("<option value=\"&amp;#183;\">&#183;</option>\n");
			sb.Append("<option value=\"&amp;#171;\">&#171;</option>\n");
			sb.Append("<option value=\"&amp;#187;\">&#187;</option>\n");
			sb.Append("<option value=\"&amp;#188;\">&#188;</option>\n");
			sb.Append("<option value=\"&amp;#189;\">&#189;</option>\n");
			sb.Append("<option value=\"&amp;#190;\">&#190;</option>\n");
			sb.Append("<option value=\"&amp;#247;\">&#247;</option>\n");
			sb.Append("<option value=\"&amp;#8224;\">&#8224;</option>\n");
			sb.Append("<option value=\"&amp;#8225;\">&#8225;</option>\n");
			sb.Append("<option value=\"&amp;#8364;\">&#8364;</option>\n");
			sb.Append("<option value=\"&amp;#8482;\">&#8482;</option>\n");
			sb.Append("<option value=\"◎\">◎</option>\n");
			sb.Append("<option value=\"√\">√</option>\n");
			sb.Append("<option value=\"╳\">╳</option>\n");
			sb.Append("<option value=\"≥\">≥</option>\n");
			sb.Append("<option value=\"≤\">≤</option>\n");
			sb.Append("<option value=\"↑\">↑</option>\n");
			sb.Append("<option value=\"↓\">↓</option>\n");
			sb.Append("<option value=\"←\">←</option>\n");
			sb.Append("<option value=\"→\">→</option>\n");
			sb.Append("</select>\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[6]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_replace()\">");//btn3
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/replace.gif\" WIDTH=\"16\" HEIGHT=\"16\">");
			sb.Append("</td>");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[7]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_CleanCode()\">");//btn3
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/cleancode.gif\" WIDTH=\"16\" HEIGHT=\"16\">");
			sb.Append("</td>");
			// Index 8 is read only when an upload script is set, so the language file's eighth
			// entry is needed only in that case, although later indexes still count it.
			if(UploadScript!=null){
				sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[8]+"\" LANGUAGE=\"javascript\" onclick=\""+UploadScript+"\">");
				sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/upload.gif\" WIDTH=\"16\" HEIGHT=\"16\">");
				sb.Append("</td>");
			}
			sb.Append("<td><img src=\"SoldeBex/images/separator.gif\"></td> \n");//1

			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[9]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_help();\">\n");//btn13帮助
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/help.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("</tr></table>\n");//end of toolbar1

			//第二行
			sb.Append("<table cellpadding=0 cellspacing=0 >\n");
			sb.Append("<tr class=\"yToolbar\" ID=\"ExtToolbar\">\n");//toolbar2
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[10]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format1('selectAll');\">\n");//btn4
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/selectAll.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[11]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format1('cut');\">\n");//btn5
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/cut.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[12]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format1('copy');\">\n");//btn6
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/copy.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[13]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format1('paste');\">\n");//btn7
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/paste.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[14]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format1('undo');\">\n");//btn8
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/undo.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[15]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format1('redo');\">\n");//btn9
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/redo.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td><img src=\"SoldeBex/images/separator.gif\"></td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[16]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_fortable()\">\n");//btn10
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/table.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[17]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_InsertRow()\">\n");//btn11
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/insertrow.gif\" WIDTH=\"16\" HEIGHT=\"16\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[18]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_DeleteRow()\">\n");//btn11
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/deleterow.gif\" WIDTH=\"16\" HEIGHT=\"16\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[19]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_InsertColumn()\">\n");//btn11
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/insertcolumn.gif\" WIDTH=\"16\" HEIGHT=\"16\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[20]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_DeleteColumn()\">\n");//btn11
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/deletecolumn.gif\" WIDTH=\"16\" HEIGHT=\"16\">\n");
			sb.Append("</td>\n");
			sb.Append("<td><img src=\"SoldeBex/images/separator.gif\"></td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[21]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_UserDialog('CreateLink')\">\n");//btn13创建超链接
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/wlink.gif\" WIDTH=\"18\" HEIGHT=\"18\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[22]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format1('Unlink');\">\n");//btn13去除超链接
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/unlink.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[23]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_OpenUpload('InsertImage');\">\n");//btn13文件上传
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/img.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[24]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('InsertHorizontalRule')\">\n");//btn12
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/hr.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			// The separator comes inside the condition, so when media buttons are off the second
			// row ends without a trailing separator.
			if(_mediaButton)
			{
				sb.Append("<td><img src=\"SoldeBex/images/separator.gif\"></td>\n");//1
				sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[25]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_forswf()\" >\n");
				sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/swf.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
				sb.Append("</td>\n");
				sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[26]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_forwmv()\">\n");
				sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/wmv.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
				sb.Append("</td>\n");
				sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[27]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_forrm()\">\n");
				sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/rm.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
				sb.Append("</td>\n");
			}
			sb.Append("<td></td> \n");
			sb.Append("</tr>\n");
			sb.Append("</table>\n");//end of toolbar2

			//第三行
			sb.Append("<table cellpadding=0 cellspacing=0>\n");
			sb.Append("<tr class=\"yToolbar\">\n");//toolbar3
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[28]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('bold');\">\n");//btn13粗体
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/bold.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[29]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('italic');\">\n");//btn13斜体
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/italic.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[30]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('underline');\">\n");//btn13下划线
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/underline.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[31]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('superscript');\">\n");//btn14
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/superscript.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[32]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('subscript');\">\n");//btn15
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/subscript.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[33]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('strikethrough');\">\n");//btn16
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/strikethrough.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[34]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format1('RemoveFormat');\">\n");//btn17
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/removeformat.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td><img src=\"SoldeBex/images/separator.gif\"></td>\n");//1
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[35]+"\" NAME=\"Justify\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('justifyleft');\">\n");//btn13左对齐
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/aleft.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[36]+"\" NAME=\"Justify\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('justifycenter');\">\n");//btn13居中
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/center.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[37]+"\" NAME=\"Justify\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('justifyright');\">\n");//btn13右对齐
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/aright.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td><img src=\"SoldeBex/images/separator.gif\"></td>\n");//1
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[38]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('insertorderedlist');\">\n");//btn13数字列表
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/numlist.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[39]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('insertunorderedlist');\">\n");//btn30无序列表
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/bullist.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[40]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('outdent');\">\n");//btn31不缩进
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/outdent.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[41]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_format('indent');\">\n");//btn32缩进
			sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/indent.gif\" WIDTH=\"16\" HEIGHT=\"16\" unselectable=\"on\">\n");
			sb.Append("</td>\n");
			// Reads the property rather than the field. The quote button wraps the selection in a
			// div of class quote through TALVADOR_specialtype.
			if(NewsButton)
			{
				sb.Append("<td><img src=\"SoldeBex/images/separator.gif\"></td>\n");//1
				sb.Append("<td class=\"TALVADOR_Btn\" TITLE=\""+alLang[42]+"\" LANGUAGE=\"javascript\" onclick=\"TALVADOR_specialtype('<div class=quote>','</div>')\">");//btn13
				sb.Append("<img class=\"TALVADOR_Ico\" src=\"SoldeBex/images/quote.gif\" WIDTH=\"16\" HEIGHT=\"16\">");
				sb.Append("</td>");
			}
			sb.Append("</tr>\n");
			sb.Append("</table>\n");//end of toolbar3

		
			//3、整合编辑器内容的框架
			//WJH内容框架
			sb.Append("</td></tr>");
			sb.Append("<tr><td height=\"100%\">");
			sb.Append("<input type=\"hidden\" id=\"richtext\" name=\"richtext\">\n");
			// Leaving the iframe copies its content into the hidden field, alongside the onsubmit
			// copy that AddClientScript registers, so the field is also current when the page
			// posts by other means.
			sb.Append("<iframe class=\"TALVADOR_Composition\" ID=\"TALVADOR_Composition\" onblur=\"TALVADOR_CopyData('"+hiddenid+"');\" ");
			sb.Append(" MARGINHEIGHT=\"5\" MARGINWIDTH=\"5\" width=\"100%\" height=\"100%\"></iframe>\n");
			sb.Append("</td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr><td>");
			sb.Append("<TABLE CELLPADDING=0 CELLSPACING=0 BORDER=0 width='100%'>");
			sb.Append("<TR><TD width='10'>&nbsp;</TD>");
			// Each tab calls TALVADOR_setMode only when the current mode differs, so clicking the
			// active tab does nothing.
			sb.Append("<TD CLASS=\"TALVADOR_TabOn\" id=\"TALVADOR_TabDesign\" onClick=\"if (TALVADOR_bTextMode) {TALVADOR_setMode();}\" unselectable=\"on\"  nowrap  width='74'>");
			sb.Append("<IMG unselectable=\"on\" SRC=\"SoldeBex/images/mode.design.gif\" ALIGN=\"absmiddle\" width=21 height=20>&nbsp;编辑模式\0\0");
			sb.Append("</TD><td style=\"width:10px\"></td>");
			sb.Append("<TD CLASS=\"TALVADOR_TabOff\" id=\"TALVADOR_TabHtml\" onClick=\"if (!TALVADOR_bTextMode) {TALVADOR_setMode();}\" unselectable=\"on\" nowrap width='60'>");
			sb.Append("<IMG unselectable=\"on\" SRC=\"SoldeBex/images/mode.html.gif\" ALIGN=\"absmiddle\" width=21 height=20>&nbsp;代码\0\0");
			sb.Append("</TD>\n");
			sb.Append("<td style=\"width:10px\">\n");
			sb.Append("</td>\n");
			// Unlike the design and code tabs, the preview tab calls its function on every click,
			// with no mode check.
			sb.Append("<TD CLASS=\"TALVADOR_TabOff\" id=\"TALVADOR_TabView\" onClick=\"TALVADOR_View();\" unselectable=\"on\" nowrap  width='60'>\n");
			sb.Append("<IMG unselectable=\"on\" SRC=\"SoldeBex/images/mode.view.gif\" ALIGN=\"absmiddle\" width=20 height=20>&nbsp;预览\0\0\n");
			sb.Append("</TD>\n");
			sb.Append("<TD align='right'>");
			// Each click grows or shrinks the editor by 300, handled by TALVADOR_Size in edit.js.
			sb.Append("<a href=\"javascript:TALVADOR_Size(-300)\"><img src=\"SoldeBex/images/minus.gif\" unselectable=\"on\" border='0'></a> <a href=\"javascript:TALVADOR_Size(300)\"><img src=\"SoldeBex/images/plus.gif\" unselectable=\"on\" border='0'></a>");
			sb.Append("</TD><TD width='20'></TD></TR></TABLE>");
			sb.Append("</td></tr>");
			sb.Append("</table>\n");//END OF 编辑器
			return(sb.ToString());
		}
	}
}
