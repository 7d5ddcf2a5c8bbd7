// SoldeBex TALVADOR 编辑器脚本：编辑区是一个 designMode 的 iframe（TALVADOR_Composition），
// 控件把 HTML 放在与控件同名的隐藏域里，提交前（及离开编辑区时）把编辑区内容复制回隐藏域。
var TALVADOR_bTextMode = false;     //是否处于代码模式
var TALVADOR_filterScript = false;  //提交时是否滤掉脚本
var TALVADOR_charset = "";

function TALVADOR_Frame() { return document.getElementById("TALVADOR_Composition"); }
function TALVADOR_Win() { return TALVADOR_Frame().contentWindow; }
function TALVADOR_Doc() { var f = TALVADOR_Frame(); return f.contentDocument || f.contentWindow.document; }
function TALVADOR_Text(body) { return body.innerText !== undefined ? body.innerText : body.textContent; }

//初始化编辑区：载入隐藏域中的内容并打开编辑模式
function TALVADOR_InitDocument(hiddenid, charset)
{
    TALVADOR_charset = charset;
    var doc = TALVADOR_Doc();
    doc.open();
    doc.write("<html><head><link rel=\"stylesheet\" type=\"text/css\" href=\"SoldeBex/edit.css\"></head><body class=\"TALVADOR_Doc\"></body></html>");
    doc.close();
    doc.body.innerHTML = document.getElementById(hiddenid).value;
    doc.designMode = "on";
}

//把编辑区内容复制到隐藏域
function talvador_CopyData(hiddenid)
{
    var doc = TALVADOR_Doc();
    var html = TALVADOR_bTextMode ? TALVADOR_Text(doc.body) : doc.body.innerHTML;
    if (TALVADOR_filterScript)
        html = html.replace(/<script[\s\S]*?<\/script>/gi, "");
    document.getElementById(hiddenid).value = html;
}
var TALVADOR_CopyData = talvador_CopyData;

//执行编辑命令
function TALVADOR_format(cmd, value)
{
    if (TALVADOR_bTextMode) { alert("请先切换到编辑模式"); return; }
    TALVADOR_Win().focus();
    TALVADOR_Doc().execCommand(cmd, false, value == null ? null : value);
}
function TALVADOR_format1(cmd) { TALVADOR_format(cmd); }
function TALVADOR_doSelectClick(cmd, sel)
{
    var value = sel.options[sel.selectedIndex].value;
    if (sel.selectedIndex > 0) TALVADOR_format(cmd, value);
    sel.selectedIndex = 0;
}
function TALVADOR_foreColor() { var c = prompt("文字颜色：", "#FF0000"); if (c) TALVADOR_format("forecolor", c); }
function TALVADOR_backColor() { var c = prompt("背景颜色：", "#FFFF00"); if (c) TALVADOR_format("backcolor", c); }

//在光标处插入一段 HTML（特殊符号、上传的图片等）
function TALVADOR_InsertSymbol(html)
{
    if (TALVADOR_bTextMode) { alert("请先切换到编辑模式"); return; }
    var doc = TALVADOR_Doc();
    TALVADOR_Win().focus();
    if (doc.selection && doc.selection.createRange)
        doc.selection.createRange().pasteHTML(html);
    else if (!doc.execCommand("insertHTML", false, html))
        doc.body.innerHTML += html;
}
function TALVADOR_specialtype(open, close)
{
    var win = TALVADOR_Win();
    var text = win.getSelection ? win.getSelection().toString() : TALVADOR_Doc().selection.createRange().text;
    TALVADOR_InsertSymbol(open + text + close);
}

function TALVADOR_replace()
{
    var find = prompt("查找：", "");
    if (!find) return;
    var to = prompt("替换为：", "");
    if (to == null) return;
    var body = TALVADOR_Doc().body;
    body.innerHTML = body.innerHTML.split(find).join(to);
}
//清除从 Word 等处粘贴来的多余代码
function TALVADOR_CleanCode()
{
    var body = TALVADOR_Doc().body;
    body.innerHTML = body.innerHTML.replace(/<\/?(o:p|font|span|xml|st1:[^>\s]*)[^>]*>/gi, "")
        .replace(/\s(class|style|lang)=("[^"]*"|'[^']*'|[^\s>]*)/gi, "");
}
function TALVADOR_help() { alert("SoldeBex 编辑器\n在“编辑模式”中编辑，“代码”中可直接修改 HTML，“预览”查看效果。"); }

function TALVADOR_UserDialog(cmd)
{
    var url = prompt("链接地址：", "http://");
    if (url) TALVADOR_format(cmd, url);
}

//表格
function TALVADOR_fortable()
{
    var rows = parseInt(prompt("行数：", "2"), 10), cols = parseInt(prompt("列数：", "2"), 10);
    if (!(rows > 0 && cols > 0)) return;
    var html = "<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\" width=\"100%\">";
    for (var i = 0; i < rows; i++)
    {
        html += "<tr>";
        for (var j = 0; j < cols; j++) html += "<td>&nbsp;</td>";
        html += "</tr>";
    }
    TALVADOR_InsertSymbol(html + "</table>");
}
function TALVADOR_Cell()
{
    var doc = TALVADOR_Doc(), win = TALVADOR_Win();
    var node = win.getSelection ? win.getSelection().anchorNode : doc.selection.createRange().parentElement();
    while (node && node.nodeName != "TD" && node.nodeName != "TH") node = node.parentNode;
    if (!node) alert("请先把光标放在表格中");
    return node;
}
function TALVADOR_InsertRow()
{
    var td = TALVADOR_Cell(); if (!td) return;
    var tr = td.parentNode, table = tr.parentNode;
    var row = tr.cloneNode(true);
    for (var i = 0; i < row.cells.length; i++) row.cells[i].innerHTML = "&nbsp;";
    table.insertBefore(row, tr.nextSibling);
}
function TALVADOR_DeleteRow()
{
    var td = TALVADOR_Cell(); if (!td) return;
    var tr = td.parentNode; tr.parentNode.removeChild(tr);
}
function TALVADOR_InsertColumn()
{
    var td = TALVADOR_Cell(); if (!td) return;
    var index = td.cellIndex, rows = td.parentNode.parentNode.rows;
    for (var i = 0; i < rows.length; i++) rows[i].insertCell(Math.min(index + 1, rows[i].cells.length)).innerHTML = "&nbsp;";
}
function TALVADOR_DeleteColumn()
{
    var td = TALVADOR_Cell(); if (!td) return;
    var index = td.cellIndex, rows = td.parentNode.parentNode.rows;
    for (var i = 0; i < rows.length; i++) if (rows[i].cells.length > index) rows[i].deleteCell(index);
}

//媒体文件
function TALVADOR_Media(type)
{
    var url = prompt("文件地址：", "http://");
    if (url) TALVADOR_InsertSymbol("<embed src=\"" + url + "\" type=\"" + type + "\" width=\"400\" height=\"300\"></embed>");
}
function TALVADOR_forswf() { TALVADOR_Media("application/x-shockwave-flash"); }
function TALVADOR_forwmv() { TALVADOR_Media("video/x-ms-wmv"); }
function TALVADOR_forrm() { TALVADOR_Media("audio/x-pn-realaudio-plugin"); }

//编辑模式与代码模式互换
function TALVADOR_setMode()
{
    var body = TALVADOR_Doc().body;
    if (TALVADOR_bTextMode)
    {
        body.innerHTML = TALVADOR_Text(body);
        body.style.whiteSpace = "";
        body.style.fontFamily = "";
    }
    else
    {
        var html = body.innerHTML;
        body.innerHTML = "";
        body.appendChild(TALVADOR_Doc().createTextNode(html));
        body.style.whiteSpace = "pre-wrap";
        body.style.fontFamily = "monospace";
    }
    TALVADOR_bTextMode = !TALVADOR_bTextMode;
    document.getElementById("TALVADOR_TabDesign").className = TALVADOR_bTextMode ? "TALVADOR_TabOff" : "TALVADOR_TabOn";
    document.getElementById("TALVADOR_TabHtml").className = TALVADOR_bTextMode ? "TALVADOR_TabOn" : "TALVADOR_TabOff";
}
function TALVADOR_View()
{
    var body = TALVADOR_Doc().body;
    var w = window.open("", "TALVADOR_View", "width=700,height=500,scrollbars=1,resizable=1");
    w.document.open();
    w.document.write("<html><head><title>预览</title></head><body>" + (TALVADOR_bTextMode ? TALVADOR_Text(body) : body.innerHTML) + "</body></html>");
    w.document.close();
}
//放大、缩小编辑区
function TALVADOR_Size(n)
{
    var c = document.getElementById("TALVADOR_Container");
    var h = parseInt(c.getAttribute("height"), 10) + n;
    if (h >= 200) c.setAttribute("height", h);
}
