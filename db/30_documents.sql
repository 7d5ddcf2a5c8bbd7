-- 公文设置：模板（样式、类别、字段）、流程（类别、说明、步骤）、委托、监控、签名与印章；
-- 以及签批意见与附件两表，31_documents_send.sql 的起草、发送、签批过程用它们
-- (DocumentSettings module; MariaDB dialect, re-runnable)

-- 模板类别
DROP TABLE IF EXISTS Document_StyleType;
CREATE TABLE Document_StyleType (
  StyleTypeID INT AUTO_INCREMENT PRIMARY KEY,
  StyleType VARCHAR(50) NOT NULL,
  Units VARCHAR(50) NOT NULL
);

-- 模板（Document_StyleList）、公文（Document_File）、公文内容（Document_StyleDetails，字段列 a .. z）
-- 与公文流转（Document_Status）由 03_desktop.sql 建立，列已齐全

-- 模板字段：Field_Name 为 Document_StyleDetails 的列名（a 为公文标题）
DROP TABLE IF EXISTS Document_StyleDescription;
CREATE TABLE Document_StyleDescription (
  Description_ID INT AUTO_INCREMENT PRIMARY KEY,
  Style_ID INT NOT NULL,
  Field_Name VARCHAR(100) NOT NULL,
  Field_Description VARCHAR(100) NOT NULL DEFAULT '',
  Judged TINYINT(1) NOT NULL DEFAULT 0,
  MultiLine TINYINT(1) NOT NULL DEFAULT 0,
  Height INT NOT NULL DEFAULT 20,
  Width INT NOT NULL DEFAULT 300,
  Position INT NOT NULL DEFAULT 0,
  Example VARCHAR(100) NOT NULL DEFAULT '',
  KEY IX_StyleDescription_Style (Style_ID)
);

-- 签批意见
DROP TABLE IF EXISTS Document_Postil;
CREATE TABLE Document_Postil (
  Postil_ID INT AUTO_INCREMENT PRIMARY KEY,
  DocID INT NOT NULL,
  Step INT NOT NULL DEFAULT 0,
  PostilerID INT NOT NULL,
  PostilDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PostilContent TEXT NULL,
  PrivateSeal LONGBLOB NULL,
  PublicSeal LONGBLOB NULL
);

-- 公文附件：FileAttribute 1 成品文档，2 底稿，3 资料
DROP TABLE IF EXISTS Document_AttachFile;
CREATE TABLE Document_AttachFile (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  DocID INT NOT NULL,
  FileName VARCHAR(255) NOT NULL,
  FileSize INT NOT NULL DEFAULT 0,
  FileAttribute INT NOT NULL DEFAULT 0,
  FileVisualPath VARCHAR(255) NOT NULL DEFAULT '',
  FileAuthor VARCHAR(20) NULL,
  FileCatlog VARCHAR(30) NULL,
  FileAddedDate DATETIME NULL
);

-- 流程类别
DROP TABLE IF EXISTS Document_FlowType;
CREATE TABLE Document_FlowType (
  AutoID INT AUTO_INCREMENT PRIMARY KEY,
  FlowType VARCHAR(50) NOT NULL,
  Units VARCHAR(50) NOT NULL
);

-- 流程说明：ViewUserIDs 可关注此流程的人员（"1,2,"）
DROP TABLE IF EXISTS Document_FlowDescription;
CREATE TABLE Document_FlowDescription (
  AutoID INT AUTO_INCREMENT PRIMARY KEY,
  Title VARCHAR(100) NOT NULL,
  isShare TINYINT(1) NOT NULL DEFAULT 0,
  ViewUserIDs TEXT NULL,
  Units VARCHAR(50) NOT NULL,
  sType VARCHAR(50) NULL
);

-- 流程步骤：ReceiverIDs 经办人（"1,2,"），isEnd 终止步骤
DROP TABLE IF EXISTS Document_FlowSet;
CREATE TABLE Document_FlowSet (
  AutoID INT AUTO_INCREMENT PRIMARY KEY,
  DescriptionID INT NOT NULL,
  Description VARCHAR(100) NULL,
  Step INT NOT NULL,
  ReceiverIDs TEXT NULL,
  isEnd TINYINT(1) NOT NULL DEFAULT 0,
  KEY IX_FlowSet_Description (DescriptionID, Step)
);

-- 流程委托：ReceiverID 委托人，DelegateUserID 被委托人；长期委托的日期为 1900-1-1；Status 正常/超期/失效
DROP TABLE IF EXISTS Document_Delegate;
CREATE TABLE Document_Delegate (
  DelegateID INT AUTO_INCREMENT PRIMARY KEY,
  FlowID INT NOT NULL,
  ReceiverID INT NOT NULL,
  DelegateUserID INT NOT NULL,
  BeginDate DATETIME NOT NULL,
  EndDate DATETIME NOT NULL,
  Status VARCHAR(10) NOT NULL
);

-- 公文监控：UserID 监控人，ControlUserID 被监控人
DROP TABLE IF EXISTS Document_UserControl;
CREATE TABLE Document_UserControl (
  AutoID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  ControlUserID INT NOT NULL
);

-- 个人签名
DROP TABLE IF EXISTS EOffice_UserSet;
CREATE TABLE EOffice_UserSet (
  UserSetID INT AUTO_INCREMENT PRIMARY KEY,
  SignatureUserID INT NOT NULL,
  UserSetPwd VARCHAR(200) NULL,
  SignaturePic LONGBLOB NULL
);

-- 单位印章与其使用人员
DROP TABLE IF EXISTS EOffice_UnitsSeal;
CREATE TABLE EOffice_UnitsSeal (
  SealID INT AUTO_INCREMENT PRIMARY KEY,
  Units VARCHAR(50) NOT NULL,
  SealName VARCHAR(50) NOT NULL,
  SealImg LONGBLOB NULL
);

DROP TABLE IF EXISTS EOffice_UserSeal;
CREATE TABLE EOffice_UserSeal (
  UserID INT NOT NULL,
  SealID INT NOT NULL,
  SealPwd VARCHAR(50) NULL,
  KEY IX_UserSeal_Seal (SealID)
);

DELIMITER //

-- 添加模板，返回模板ID
DROP PROCEDURE IF EXISTS sp_Document_AddStyle //
CREATE PROCEDURE sp_Document_AddStyle(IN StyleName VARCHAR(50), IN StyleRemark VARCHAR(300), IN Teamplate VARCHAR(300),
  IN FileVisualPath VARCHAR(300), IN Units VARCHAR(50), IN IsShare VARCHAR(2), IN FlowIDAttach INT, IN StyleTypeID INT)
BEGIN
  INSERT INTO Document_StyleList (Style_Name, Style_Remark, Template, FileVisualPath, Units, IsShare, FlowIDAttach, StyleTypeID)
    VALUES (StyleName, IFNULL(StyleRemark, ''), IFNULL(Teamplate, ''), IFNULL(FileVisualPath, ''), Units, IFNULL(IsShare, '0'),
            IFNULL(FlowIDAttach, 0), IFNULL(StyleTypeID, 0));
  SET @ReturnValue = LAST_INSERT_ID();
END //

-- 修改模板：Teamplate 为 'Clear' 时清除模板文件，'NoClear' 时保留原文件，否则换成新文件
DROP PROCEDURE IF EXISTS sp_Document_UpdateStyle //
CREATE PROCEDURE sp_Document_UpdateStyle(IN StyleID INT, IN StyleName VARCHAR(50), IN StyleRemark VARCHAR(300), IN Teamplate VARCHAR(300),
  IN FileVisualPath VARCHAR(300), IN Units VARCHAR(50), IN FlowIDAttach INT, IN StyleTypeID INT)
BEGIN
  UPDATE Document_StyleList s SET s.Style_Name = StyleName, s.Style_Remark = IFNULL(StyleRemark, ''), s.Units = Units,
      s.FlowIDAttach = IFNULL(FlowIDAttach, 0), s.StyleTypeID = IFNULL(StyleTypeID, 0),
      s.Template = CASE Teamplate WHEN 'Clear' THEN '' WHEN 'NoClear' THEN s.Template ELSE Teamplate END,
      s.FileVisualPath = CASE Teamplate WHEN 'Clear' THEN '' WHEN 'NoClear' THEN s.FileVisualPath ELSE FileVisualPath END
    WHERE s.Style_ID = StyleID;
  SET @ReturnValue = (SELECT COUNT(*) FROM Document_StyleList s WHERE s.Style_ID = StyleID);
END //

-- 添加模板字段，返回字段ID
DROP PROCEDURE IF EXISTS sp_Document_AddStyleDescription //
CREATE PROCEDURE sp_Document_AddStyleDescription(IN StyleID INT, IN FieldName VARCHAR(100), IN FieldDescription VARCHAR(100),
  IN Judged INT, IN MultiLine INT, IN Height INT, IN Width INT, IN Position INT, IN Example VARCHAR(100))
BEGIN
  INSERT INTO Document_StyleDescription (Style_ID, Field_Name, Field_Description, Judged, MultiLine, Height, Width, Position, Example)
    VALUES (StyleID, FieldName, IFNULL(FieldDescription, ''), IFNULL(Judged, 0), IFNULL(MultiLine, 0), IFNULL(Height, 20),
            IFNULL(Width, 300), IFNULL(Position, 0), IFNULL(Example, ''));
  SET @ReturnValue = LAST_INSERT_ID();
END //

-- 修改模板字段
DROP PROCEDURE IF EXISTS sp_Document_UpdateStyleDescription //
CREATE PROCEDURE sp_Document_UpdateStyleDescription(IN DescriptionID INT, IN StyleID INT, IN FieldName VARCHAR(100),
  IN FieldDescription VARCHAR(100), IN Judged INT, IN MultiLine INT, IN Height INT, IN Width INT, IN Position INT, IN Example VARCHAR(100))
BEGIN
  UPDATE Document_StyleDescription d SET d.Style_ID = StyleID, d.Field_Name = FieldName, d.Field_Description = IFNULL(FieldDescription, ''),
      d.Judged = IFNULL(Judged, 0), d.MultiLine = IFNULL(MultiLine, 0), d.Height = IFNULL(Height, 20), d.Width = IFNULL(Width, 300),
      d.Position = IFNULL(Position, 0), d.Example = IFNULL(Example, '')
    WHERE d.Description_ID = DescriptionID;
  SET @ReturnValue = (SELECT COUNT(*) FROM Document_StyleDescription d WHERE d.Description_ID = DescriptionID);
END //

-- 删除流程步骤，其后的步骤前移一步
DROP PROCEDURE IF EXISTS sp_Document_FlowDelStep //
CREATE PROCEDURE sp_Document_FlowDelStep(IN AutoID INT)
BEGIN
  DECLARE descID INT DEFAULT NULL;
  DECLARE delStep INT DEFAULT NULL;
  SELECT f.DescriptionID, f.Step INTO descID, delStep FROM Document_FlowSet f WHERE f.AutoID = AutoID;
  IF descID IS NOT NULL THEN
    DELETE FROM Document_FlowSet WHERE Document_FlowSet.AutoID = AutoID;
    UPDATE Document_FlowSet f SET f.Step = f.Step - 1 WHERE f.DescriptionID = descID AND f.Step > delStep;
    SET @ReturnValue = 1;
  END IF;
END //

-- 插入流程步骤：原有的此步骤及其后的步骤后移一步
DROP PROCEDURE IF EXISTS sp_Document_FlowInsertStep //
CREATE PROCEDURE sp_Document_FlowInsertStep(IN DescriptionID INT, IN Description VARCHAR(100), IN Step INT,
  IN ReceiverIDs TEXT, IN isEnd TINYINT(1))
BEGIN
  UPDATE Document_FlowSet f SET f.Step = f.Step + 1 WHERE f.DescriptionID = DescriptionID AND f.Step >= Step;
  INSERT INTO Document_FlowSet (DescriptionID, Description, Step, ReceiverIDs, isEnd)
    VALUES (DescriptionID, Description, Step, ReceiverIDs, IFNULL(isEnd, 0));
  SET @ReturnValue = 1;
END //

-- 添加单位印章，返回印章ID
DROP PROCEDURE IF EXISTS sp_Document_AppendSealPic //
CREATE PROCEDURE sp_Document_AppendSealPic(IN Units VARCHAR(50), IN SealImg LONGBLOB, IN SealName VARCHAR(50))
BEGIN
  INSERT INTO EOffice_UnitsSeal (Units, SealName, SealImg) VALUES (Units, SealName, SealImg);
  SET @ReturnValue = LAST_INSERT_ID();
END //

-- 我起草并已发出的公文（Document.GetMyDocument）：列为 MyDocument.aspx 的查询
-- （GetMyDocumentBySearch）与 sp_Document_GetMyDocumentFromOthers 两者的列，
-- 因为 GetMyDelegateMes 用它的结构合并别人的待办公文
DROP PROCEDURE IF EXISTS sp_Document_GetMyDocument //
CREATE PROCEDURE sp_Document_GetMyDocument(IN UserID INT)
BEGIN
  SELECT c.a AS title, d.Style_Name AS type, a.RealName AS realname, a.RealName AS WriterName, NULL AS SenderName,
         b.Doc_ID, DATE_FORMAT(b.Doc_Added_Date, '%Y-%m-%d') AS AddedDate,
         CASE b.Doc_Status WHEN 0 THEN '未签' WHEN 1 THEN '会签中' ELSE '已办结' END AS Status,
         b.StyleID, (SELECT COALESCE(MAX(e.Step), 0) FROM Document_Status e WHERE e.DocID = b.Doc_ID) AS Step,
         COALESCE((SELECT MAX(e.DocExprieDate) FROM Document_Status e WHERE e.DocID = b.Doc_ID), CAST('1900-01-01' AS DATETIME)) AS DocExprieDate,
         c.Doc_ID AS flowid, COALESCE(d.FlowIDAttach, 0) AS FlowIDAttach
    FROM Document_File b
    INNER JOIN Accounts_Users a ON a.UserID = b.Doc_Builder_ID
    LEFT JOIN Document_StyleDetails c ON c.Doc_ID = b.Doc_ID
    LEFT JOIN Document_StyleList d ON d.Style_ID = b.StyleID
   WHERE b.Doc_Builder_ID = UserID AND b.IsRunning <> 0
   ORDER BY b.Doc_ID DESC;
END //

-- 流程关注（Document.GetMyDelegateWatchMes）：走此流程的已发公文；Type 0 未结束，1 已结束。
-- 列同 sp_Document_GetMyDocumentFromOthers
DROP PROCEDURE IF EXISTS sp_Document_GetMyDocumentWatch //
CREATE PROCEDURE sp_Document_GetMyDocumentWatch(IN FlowID INT, IN Type VARCHAR(4))
BEGIN
  SELECT c.a AS title, d.Style_Name AS type, NULL AS SenderName, b.Doc_ID,
         DATE_FORMAT(b.Doc_Added_Date, '%Y-%m-%d') AS AddedDate,
         (SELECT wu.RealName FROM Accounts_Users wu WHERE wu.UserID = b.Doc_Builder_ID) AS WriterName,
         b.StyleID, (SELECT COALESCE(MAX(e.Step), 0) FROM Document_Status e WHERE e.DocID = b.Doc_ID) AS Step,
         CASE b.Doc_Status WHEN 0 THEN '未签' WHEN 1 THEN '会签中' ELSE '已办结' END AS Status,
         COALESCE((SELECT MAX(e.DocExprieDate) FROM Document_Status e WHERE e.DocID = b.Doc_ID), CAST('1900-01-01' AS DATETIME)) AS DocExprieDate,
         b.Doc_ID AS flowid, d.FlowIDAttach
    FROM Document_File b
    INNER JOIN Document_StyleList d ON d.Style_ID = b.StyleID
    LEFT JOIN Document_StyleDetails c ON c.Doc_ID = b.Doc_ID
   WHERE d.FlowIDAttach = FlowID AND b.IsRunning <> 0
     AND ((COALESCE(Type, '0') = '0' AND b.Doc_Status IN (0, 1)) OR (COALESCE(Type, '0') <> '0' AND b.Doc_Status NOT IN (0, 1)))
   ORDER BY b.Doc_ID DESC;
END //

DELIMITER ;
