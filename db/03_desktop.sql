-- Tables (and the procedure) that Desktop.aspx reads through other modules' DAL classes:
--   news and bulletins   006 News.cs      EOffice_News, EOffice_NewsAttachFiles (and the news
--                                         module's EOffice_NewsComment)
--   unread mail          006 Email.cs     Email_List
--   my pending documents 006 Document.cs  sp_Document_GetMyDocumentFromOthers over
--                                         Document_Status, Document_File, Document_StyleDetails,
--                                         Document_StyleList
-- Each table has the columns that the whole module's SQL uses, so the module's own work adds
-- its remaining tables and procedures without changing these.

-- News and bulletins (sType '新闻' / '公告'). Units holds the receiving units, each wrapped in
-- commas (',总公司,办公室,'), matched with LIKE '%,unit,%'.
DROP TABLE IF EXISTS EOffice_News;
CREATE TABLE EOffice_News (
    ArticleID    INT AUTO_INCREMENT PRIMARY KEY,
    Title        VARCHAR(200)  NULL,
    Content      LONGTEXT      NULL,
    sType        VARCHAR(30)   NULL,
    Units        VARCHAR(2000) NULL,
    ReleaseUnits VARCHAR(50)   NULL,                  -- the publisher's unit
    InDate       DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    NickName     VARCHAR(30)   NULL,
    RealName     VARCHAR(30)   NULL,
    ReadedNum    INT           NOT NULL DEFAULT 0,
    Importance   VARCHAR(10)   NULL,                  -- '重要' / '一般'
    IsComment    TINYINT(1)    NOT NULL DEFAULT 0,    -- comments allowed (Bit)
    KEY IX_EOffice_News_sType (sType, ArticleID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

DROP TABLE IF EXISTS EOffice_NewsAttachFiles;
CREATE TABLE EOffice_NewsAttachFiles (
    AutoID         INT AUTO_INCREMENT PRIMARY KEY,
    ArticleID      INT          NOT NULL,
    FileName       VARCHAR(300) NULL,
    FileSize       INT          NOT NULL DEFAULT 0,
    FileVisualPath VARCHAR(255) NULL,
    FileAuthor     VARCHAR(20)  NULL,
    KEY IX_EOffice_NewsAttachFiles_ArticleID (ArticleID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Comments on news (News.SetArticleComment / GetArticleComment)
DROP TABLE IF EXISTS EOffice_NewsComment;
CREATE TABLE EOffice_NewsComment (
    AutoID      INT AUTO_INCREMENT PRIMARY KEY,
    ArticleID   INT         NOT NULL,
    ReleaseName VARCHAR(30) NULL,
    Content     TEXT        NULL,
    InDate      DATETIME    NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_EOffice_NewsComment_ArticleID (ArticleID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Internal mail, one row per receiver (the code writes both EMail_List and Email_List).
-- SenderStatus / ReceiverStatus: '0' in the box, '1' deleted to the wastebasket, '2' removed.
DROP TABLE IF EXISTS Email_List;
CREATE TABLE Email_List (
    MailID         INT AUTO_INCREMENT PRIMARY KEY,
    ReceiverStr    VARCHAR(2000) NULL,                -- all receivers' names, comma separated
    Importance     INT           NOT NULL DEFAULT 0,
    Receiver       VARCHAR(30)   NULL,
    ReceiverID     INT           NOT NULL DEFAULT 0,
    Sender         VARCHAR(30)   NULL,
    SenderID       INT           NOT NULL DEFAULT 0,
    ReceiverIDs    VARCHAR(2000) NULL,                -- all receivers' IDs, comma separated
    Subject        VARCHAR(200)  NULL,
    Body           LONGTEXT      NULL,
    MailSize       INT           NOT NULL DEFAULT 0,
    SendDate       DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    ReadFlag       INT           NOT NULL DEFAULT 0,  -- 1 = read
    TypeFlag       INT           NOT NULL DEFAULT 0,
    SenderStatus   VARCHAR(2)    NOT NULL DEFAULT '0',
    ReceiverStatus VARCHAR(2)    NOT NULL DEFAULT '0',
    KEY IX_Email_List_ReceiverID (ReceiverID),
    KEY IX_Email_List_SenderID (SenderID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Document styles (公文模板). Template is the template file's name, FileVisualPath its path;
-- FlowIDAttach the fixed flow attached to the style (0 = none).
DROP TABLE IF EXISTS Document_StyleList;
CREATE TABLE Document_StyleList (
    Style_ID       INT AUTO_INCREMENT PRIMARY KEY,
    Style_Name     VARCHAR(50)  NULL,
    Style_Remark   VARCHAR(300) NULL,
    Template       VARCHAR(300) NOT NULL DEFAULT '',
    FileVisualPath VARCHAR(300) NOT NULL DEFAULT '',
    Units          VARCHAR(50)  NULL,
    IsShare        VARCHAR(2)   NOT NULL DEFAULT '0',
    FlowIDAttach   INT          NOT NULL DEFAULT 0,
    StyleTypeID    INT          NOT NULL DEFAULT 0,
    KEY IX_Document_StyleList_Units (Units)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Documents
DROP TABLE IF EXISTS Document_File;
CREATE TABLE Document_File (
    Doc_ID         INT AUTO_INCREMENT PRIMARY KEY,
    Doc_Builder_ID INT        NOT NULL DEFAULT 0,     -- writer's UserID
    StyleID        INT        NOT NULL DEFAULT 0,
    Doc_Added_Date DATETIME   NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Doc_Status     INT        NOT NULL DEFAULT 0,     -- 0 未签, 1 会签中, 2/3 已办结
    IsRunning      INT        NOT NULL DEFAULT 0,     -- 0 = draft, not sent yet
    PrivateSeal    LONGBLOB   NULL,
    PublicSeal     LONGBLOB   NULL,
    KEY IX_Document_File_Builder (Doc_Builder_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- The field values of a document: the style's fields (Document_StyleDescription.Field_Name)
-- are the columns a .. z; a is the title. The pages insert and update them with built SQL.
DROP TABLE IF EXISTS Document_StyleDetails;
CREATE TABLE Document_StyleDetails (
    Doc_ID INT AUTO_INCREMENT PRIMARY KEY,
    a TEXT NULL, b TEXT NULL, c TEXT NULL, d TEXT NULL, e TEXT NULL, f TEXT NULL, g TEXT NULL,
    h TEXT NULL, i TEXT NULL, j TEXT NULL, k TEXT NULL, l TEXT NULL, m TEXT NULL, n TEXT NULL,
    o TEXT NULL, p TEXT NULL, q TEXT NULL, r TEXT NULL, s TEXT NULL, t TEXT NULL, u TEXT NULL,
    v TEXT NULL, w TEXT NULL, x TEXT NULL, y TEXT NULL, z TEXT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Who a document was sent to, step by step. Status 0 待签 (waiting), 1 会签中, 2/3 已办结.
-- DocExprieDate 1900-01-01 = no deadline (the pages show 无).
DROP TABLE IF EXISTS Document_Status;
CREATE TABLE Document_Status (
    ID            INT AUTO_INCREMENT PRIMARY KEY,
    DocID         INT      NOT NULL,
    SendUserID    INT      NOT NULL DEFAULT 0,
    ReceiveUserID INT      NOT NULL DEFAULT 0,
    Step          INT      NOT NULL DEFAULT 0,
    Status        INT      NOT NULL DEFAULT 0,
    DocExprieDate DATETIME NULL DEFAULT '1900-01-01 00:00:00',
    SendDate      DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_Document_Status_Receive (ReceiveUserID, Status),
    KEY IX_Document_Status_DocID (DocID, Step)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;


DELIMITER //

-- Document.GetMyDocumentFromOthers: the documents sent to the user.
--   Type 0: waiting for the user (Status 0); Type 1: the user's finished work (Status <> 0).
-- Columns as GetFinishedWorkBySearch (BLL) builds them, plus Step and FlowIDAttach, which
-- MyWork.aspx (DataKeyNames) and GetMyDelegateMes (RowFilter) read.
DROP PROCEDURE IF EXISTS sp_Document_GetMyDocumentFromOthers //
CREATE PROCEDURE sp_Document_GetMyDocumentFromOthers(IN UserID INT, IN Type INT)
BEGIN
    SELECT c.a AS title,
           d.Style_Name AS type,
           (SELECT su.RealName FROM Accounts_Users su WHERE su.UserID = e.SendUserID) AS SenderName,
           e.SendUserID,
           e.ReceiveUserID,
           b.Doc_ID,
           DATE_FORMAT(b.Doc_Added_Date, '%Y-%m-%d') AS AddedDate,
           (SELECT wu.RealName FROM Accounts_Users wu WHERE wu.UserID = b.Doc_Builder_ID) AS WriterName,
           b.StyleID,
           e.Step,
           CASE e.Status WHEN 0 THEN '待签' WHEN 1 THEN '会签中' ELSE '已办结' END AS Status,
           COALESCE(e.DocExprieDate, CAST('1900-01-01 00:00:00' AS DATETIME)) AS DocExprieDate,
           e.ID AS flowid,
           COALESCE(d.FlowIDAttach, 0) AS FlowIDAttach
      FROM Document_Status e
      INNER JOIN Document_File b ON b.Doc_ID = e.DocID
      LEFT JOIN Document_StyleDetails c ON c.Doc_ID = e.DocID
      LEFT JOIN Document_StyleList d ON d.Style_ID = b.StyleID
     WHERE e.ReceiveUserID = UserID
       AND ((COALESCE(Type, 0) = 0 AND e.Status = 0) OR (COALESCE(Type, 0) <> 0 AND e.Status <> 0))
     ORDER BY e.ID DESC;
END //

DELIMITER ;
