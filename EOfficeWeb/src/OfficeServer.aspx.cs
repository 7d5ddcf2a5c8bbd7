/*
 * Answers the document control's binary message. The request body is loaded into an iMsgServer2000
 * object, OPTION and FILENAME pick the action and a file under the Document folder, and the text
 * part is cleared. The same object, now holding a status or error and for loads the file, is
 * written back as the response.
 */
using System;
using System.IO;
using ZenmeVio;

/// <summary>
/// 文档控件（WebOffice）的服务器端程序：读取 iMsgServer2000 数据包，
/// 按 OPTION 保存（SAVEFILE）或调出（LOADFILE）包中的文档，再以数据包应答
/// </summary>
public partial class DocumentFlow_OfficeServer : EOffice.Web.BasePage
{
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);//先经 BasePage 的身份验证
        iMsgServer2000 msgObj = new iMsgServer2000();
        msgObj.MsgVariant(Request.BinaryRead(Request.TotalBytes));
        string option = msgObj.GetMsgByName("OPTION");
        // Path.GetFileName keeps only the last segment, so "a/../b.doc" becomes "b.doc" and stays
        // in the Document folder.
        string fileName = Path.GetFileName(msgObj.GetMsgByName("FILENAME"));
        string filePath = Server.MapPath("Document");
        msgObj.MakeDirectory(filePath);
        filePath = Path.Combine(filePath, fileName);

        msgObj.MsgTextClear();
        // An empty name fails both branches; only SAVEFILE gets the save-failure text, any other
        // option the open-failure text.
        if (option == "LOADFILE" && fileName != "" && msgObj.MsgFileLoad(filePath))
        {
            msgObj.SetMsgByName("STATUS", "打开成功!");
            msgObj.MsgError("");
        }
        else if (option == "SAVEFILE" && fileName != "" && msgObj.MsgFileSave(filePath))
        {
            msgObj.MsgFileClear();
            msgObj.SetMsgByName("STATUS", "保存成功!");
            msgObj.MsgError("");
        }
        else
        {
            msgObj.MsgFileClear();
            msgObj.MsgError(option == "SAVEFILE" ? "保存失败!" : "打开失败!");
        }
        Response.Clear();
        Response.ContentType = "application/octet-stream";
        Response.BinaryWrite(msgObj.MsgVariant());
    }
}
