-- 外部邮件: the tables and procedures of EOffice.EOfficeDAL.Email for external mail
-- accounts (POP3/SMTP). Re-runnable.

-- 外部邮箱设置 (密码以 DES 加密保存)
DROP TABLE IF EXISTS EmailListExt;
CREATE TABLE EmailListExt (
  AutoID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  EmailName VARCHAR(100) NOT NULL DEFAULT '',
  PopServer VARCHAR(50) NOT NULL DEFAULT '',
  SmtpServer VARCHAR(50) NOT NULL DEFAULT '',
  LoginType VARCHAR(20) NOT NULL DEFAULT '1',
  Password VARCHAR(100) NOT NULL DEFAULT '',
  PopPort INT NOT NULL DEFAULT 110,
  SmtpPort INT NOT NULL DEFAULT 25,
  Sender VARCHAR(50) NOT NULL DEFAULT '',
  IsDel TINYINT(1) NOT NULL DEFAULT 0,
  KEY IX_EmailListExt_UserID (UserID),
  KEY IX_EmailListExt_EmailName (EmailName)
) DEFAULT CHARSET=utf8mb4;

-- 外部邮件: MailType 0 收到, 1 已发送; Status 0 正常, 1 已删除; MailGuID 为 POP3 的 UID
DROP TABLE IF EXISTS EmailExt_List;
CREATE TABLE EmailExt_List (
  MailID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  Subject VARCHAR(200) NOT NULL DEFAULT '',
  Body MEDIUMTEXT,
  Sender VARCHAR(100) NOT NULL DEFAULT '',
  FromWhere VARCHAR(100) NOT NULL DEFAULT '',
  SendDate DATETIME,
  MailSize INT NOT NULL DEFAULT 0,
  Receiver VARCHAR(100) NOT NULL DEFAULT '',
  MailType TINYINT(1) NOT NULL DEFAULT 0,
  MailGuID VARCHAR(100),
  ReadFlag TINYINT(1) NOT NULL DEFAULT 0,
  Status INT NOT NULL DEFAULT 0,
  KEY IX_EmailExt_List_UserID (UserID, Receiver)
) DEFAULT CHARSET=utf8mb4;

-- 外部邮件附件
DROP TABLE IF EXISTS EmailExt_AttachFiles;
CREATE TABLE EmailExt_AttachFiles (
  AutoID INT AUTO_INCREMENT PRIMARY KEY,
  MailID INT NOT NULL,
  FileName VARCHAR(300) NOT NULL DEFAULT '',
  FileSize INT NOT NULL DEFAULT 0,
  FileVisualPath VARCHAR(255) NOT NULL DEFAULT '',
  FileAuthor VARCHAR(100) NOT NULL DEFAULT '',
  KEY IX_EmailExt_AttachFiles_MailID (MailID)
) DEFAULT CHARSET=utf8mb4;

DELIMITER //

-- 邮件入库, 返回新邮件的 MailID
DROP PROCEDURE IF EXISTS sp_EmailExt_Insert //
CREATE PROCEDURE sp_EmailExt_Insert(IN p_UserID INT, IN p_Subject VARCHAR(200), IN p_Body MEDIUMTEXT,
  IN p_Sender VARCHAR(100), IN p_FromWhere VARCHAR(100), IN p_SendDate DATETIME, IN p_MailSize INT,
  IN p_Receiver VARCHAR(100), IN p_MailType TINYINT, IN p_MailGuID VARCHAR(100))
BEGIN
  INSERT INTO EmailExt_List (UserID, Subject, Body, Sender, FromWhere, SendDate, MailSize, Receiver, MailType,
                             MailGuID, ReadFlag, Status)
  VALUES (p_UserID, IFNULL(p_Subject, ''), p_Body, IFNULL(p_Sender, ''), IFNULL(p_FromWhere, ''), p_SendDate,
          IFNULL(p_MailSize, 0), IFNULL(p_Receiver, ''), IFNULL(p_MailType, 0), p_MailGuID, 0, 0);
  SET @ReturnValue = LAST_INSERT_ID();
END //

-- 邮件列表: 1 收件箱, 2 发件箱, 3 已删除邮件
DROP PROCEDURE IF EXISTS sp_Email_GetEmailExtList //
CREATE PROCEDURE sp_Email_GetEmailExtList(IN p_UserID INT, IN p_FolerType VARCHAR(2))
BEGIN
  SELECT l.MailID, l.Subject, l.Sender, l.FromWhere, l.Receiver, l.SendDate, l.ReadFlag, l.MailSize, l.MailType,
         (SELECT COUNT(*) FROM EmailExt_AttachFiles a WHERE a.MailID = l.MailID) AS attnumber
  FROM EmailExt_List l
  WHERE l.UserID = p_UserID
    AND ((p_FolerType = '1' AND l.MailType = 0 AND l.Status = 0)
      OR (p_FolerType = '2' AND l.MailType = 1 AND l.Status = 0)
      OR (p_FolerType = '3' AND l.Status = 1))
  ORDER BY l.MailID DESC;
END //

-- 彻底删除邮件及其附件记录
DROP PROCEDURE IF EXISTS sp_Email_DelEmailExtComplete //
CREATE PROCEDURE sp_Email_DelEmailExtComplete(IN p_MailID INT)
BEGIN
  DELETE FROM EmailExt_AttachFiles WHERE EmailExt_AttachFiles.MailID = p_MailID;
  DELETE FROM EmailExt_List WHERE EmailExt_List.MailID = p_MailID;
END //

DELIMITER ;
