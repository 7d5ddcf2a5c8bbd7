-- 内部邮件: the tables and procedures of EOffice.EOfficeDAL.Email (internal mail).
-- Email_List (03_desktop.sql) and EOffice_TmpAttachFiles (02_eofficer.sql) come from the start.
-- Re-runnable.

-- 邮件附件
DROP TABLE IF EXISTS EMail_AttachFiles;
CREATE TABLE EMail_AttachFiles (
  AutoID INT AUTO_INCREMENT PRIMARY KEY,
  MailID INT NOT NULL,
  FileName VARCHAR(300) NOT NULL DEFAULT '',
  FileSize INT NOT NULL DEFAULT 0,
  FileVisualPath VARCHAR(255) NOT NULL DEFAULT '',
  FileAuthor VARCHAR(20) NOT NULL DEFAULT '',
  KEY IX_EMail_AttachFiles_MailID (MailID)
) DEFAULT CHARSET=utf8mb4;

-- 邮件群组及其成员
DROP TABLE IF EXISTS Email_Group;
CREATE TABLE Email_Group (
  GroupID INT AUTO_INCREMENT PRIMARY KEY,
  GroupName VARCHAR(50) NOT NULL DEFAULT '',
  Units VARCHAR(50) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS Email_GroupUser;
CREATE TABLE Email_GroupUser (
  AutoID INT AUTO_INCREMENT PRIMARY KEY,
  GroupID INT NOT NULL,
  UserID INT NOT NULL,
  KEY IX_Email_GroupUser_GroupID (GroupID)
) DEFAULT CHARSET=utf8mb4;

DELIMITER //

-- 邮件列表: 1 收件箱, 2 发件箱, 3 已删除邮件
DROP PROCEDURE IF EXISTS sp_Email_GetEmailList //
CREATE PROCEDURE sp_Email_GetEmailList(IN p_UserID INT, IN p_FolerType VARCHAR(2))
BEGIN
  SELECT l.MailID, l.Importance, l.Sender, l.Receiver, l.SendDate, l.Subject, l.ReadFlag, l.ReceiverStr, l.MailSize,
         (SELECT COUNT(*) FROM EMail_AttachFiles a WHERE a.MailID = l.MailID) AS attnumber,
         (SELECT SUM(a.FileSize) / 1024 FROM EMail_AttachFiles a WHERE a.MailID = l.MailID) AS attsize
  FROM EMail_List l
  WHERE (p_FolerType = '1' AND l.ReceiverID = p_UserID AND l.ReceiverStatus = '0')
     OR (p_FolerType = '2' AND l.SenderID = p_UserID AND l.SenderStatus = '0')
     OR (p_FolerType = '3' AND ((l.SenderID = p_UserID AND l.SenderStatus = '1') OR (l.ReceiverID = p_UserID AND l.ReceiverStatus = '1')))
  ORDER BY l.MailID DESC;
END //

-- 发送邮件给一个收件人, 返回新邮件的 MailID
DROP PROCEDURE IF EXISTS sp_Email_Send //
CREATE PROCEDURE sp_Email_Send(IN p_ReceiverStr VARCHAR(2000), IN p_Importance INT, IN p_Receiver VARCHAR(30),
  IN p_ReceiverID INT, IN p_Sender VARCHAR(30), IN p_SenderID INT, IN p_ReceiverIDs VARCHAR(2000),
  IN p_Subject VARCHAR(200), IN p_Body MEDIUMTEXT, IN p_MailSize INT, OUT p_MailID INT)
BEGIN
  INSERT INTO EMail_List (ReceiverStr, SendDate, Importance, Receiver, ReceiverID, Sender, SenderID, ReceiverIDs,
                          Subject, Body, ReadFlag, TypeFlag, MailSize, ReceiverStatus, SenderStatus)
  VALUES (p_ReceiverStr, NOW(), p_Importance, p_Receiver, p_ReceiverID, p_Sender, p_SenderID, p_ReceiverIDs,
          p_Subject, p_Body, 0, 0, p_MailSize, '0', '0');
  SET p_MailID = LAST_INSERT_ID();
END //

-- 把用户已上传的附件挂到各封邮件上 (MailIDs: "12,13,"), 再清空其上传列表
DROP PROCEDURE IF EXISTS sp_Email_AttFileSend //
CREATE PROCEDURE sp_Email_AttFileSend(IN p_MailIDs VARCHAR(8000), IN p_UserId INT)
BEGIN
  INSERT INTO EMail_AttachFiles (MailID, FileName, FileSize, FileVisualPath, FileAuthor)
  SELECT l.MailID, t.FileName, t.FileSize, t.FileVisualPath, t.FileAuthor
  FROM EMail_List l JOIN EOffice_TmpAttachFiles t ON t.UserID = p_UserId
  WHERE FIND_IN_SET(l.MailID, p_MailIDs) > 0
  ORDER BY l.MailID, t.AutoID;
  DELETE FROM EOffice_TmpAttachFiles WHERE EOffice_TmpAttachFiles.UserID = p_UserId;
END //

-- 彻底删除邮件及其附件记录
DROP PROCEDURE IF EXISTS sp_Email_DelEmailComplete //
CREATE PROCEDURE sp_Email_DelEmailComplete(IN p_MailID INT)
BEGIN
  DELETE FROM EMail_AttachFiles WHERE EMail_AttachFiles.MailID = p_MailID;
  DELETE FROM EMail_List WHERE EMail_List.MailID = p_MailID;
END //

DELIMITER ;
