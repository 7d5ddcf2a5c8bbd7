-- 公文：起草（草稿）、发送、签批、查看 —— 存储过程
-- 表（Document_File、Document_StyleDetails、Document_Status、Document_Postil、Document_AttachFile ...）
-- 由 03_desktop.sql 与 30_documents.sql 建立
-- (Documents module; MariaDB dialect, re-runnable)

DELIMITER //

-- 起草公文：p_SQL 为页面拼好的 "insert into Document_StyleDetails (...) values (...)"，
-- 其自增 Doc_ID 即公文ID；公文登记为草稿（IsRunning 0），返回公文ID。
-- 页面按 T-SQL 拼写字符串（反斜杠不是转义符），故以 NO_BACKSLASH_ESCAPES 执行
DROP PROCEDURE IF EXISTS sp_Document_AddDocument //
CREATE PROCEDURE sp_Document_AddDocument(IN UserID INT, IN StyleID INT, IN p_SQL LONGTEXT,
  IN PrivateSeal LONGBLOB, IN PublicSeal LONGBLOB)
BEGIN
  SET @sp_Document_SQL = p_SQL;
  SET SESSION sql_mode = CONCAT(@@SESSION.sql_mode, ',NO_BACKSLASH_ESCAPES');
  PREPARE stmt FROM @sp_Document_SQL;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
  SET @sp_Document_DocID = LAST_INSERT_ID();
  INSERT INTO Document_File (Doc_ID, Doc_Builder_ID, StyleID, Doc_Added_Date, Doc_Status, IsRunning, PrivateSeal, PublicSeal)
    VALUES (@sp_Document_DocID, UserID, StyleID, NOW(), 0, 0, PrivateSeal, PublicSeal);
  SET @ReturnValue = @sp_Document_DocID;
END //

-- 修改公文：执行页面拼好的 "update Document_StyleDetails set ... where Doc_ID = n"（同上，反斜杠不转义）
DROP PROCEDURE IF EXISTS sp_Document_UpdateDocument //
CREATE PROCEDURE sp_Document_UpdateDocument(IN MySql LONGTEXT)
BEGIN
  SET @sp_Document_SQL = MySql;
  SET SESSION sql_mode = CONCAT(@@SESSION.sql_mode, ',NO_BACKSLASH_ESCAPES');
  PREPARE stmt FROM @sp_Document_SQL;
  EXECUTE stmt;
  SET @ReturnValue = ROW_COUNT();
  DEALLOCATE PREPARE stmt;
END //

-- 删除草稿：只删起草人自己未发出的公文，返回删除的行数
DROP PROCEDURE IF EXISTS sp_Document_DeleteDraft //
CREATE PROCEDURE sp_Document_DeleteDraft(IN UserID INT, IN DocID INT)
BEGIN
  DELETE FROM Document_File WHERE Document_File.Doc_ID = DocID AND Document_File.Doc_Builder_ID = UserID
    AND Document_File.IsRunning = 0;
  SET @ReturnValue = ROW_COUNT();
  IF @ReturnValue > 0 THEN
    DELETE FROM Document_StyleDetails WHERE Document_StyleDetails.Doc_ID = DocID;
  END IF;
END //

-- 草稿箱（DraftList.aspx）
DROP PROCEDURE IF EXISTS sp_Document_GetDraftList //
CREATE PROCEDURE sp_Document_GetDraftList(IN UserID INT)
BEGIN
  SELECT b.Doc_ID, b.StyleID, c.a AS title, d.Style_Name AS type,
         DATE_FORMAT(b.Doc_Added_Date, '%Y-%m-%d') AS AddedDate
    FROM Document_File b
    LEFT JOIN Document_StyleDetails c ON c.Doc_ID = b.Doc_ID
    LEFT JOIN Document_StyleList d ON d.Style_ID = b.StyleID
   WHERE b.Doc_Builder_ID = UserID AND b.IsRunning = 0
   ORDER BY b.Doc_ID DESC;
END //

-- 发送公文给一位接收人（第 Step 步，待签），公文从草稿变为已发出；ID 返回流转记录ID
DROP PROCEDURE IF EXISTS sp_Document_PostDocument //
CREATE PROCEDURE sp_Document_PostDocument(IN DocID INT, IN SendUserID INT, IN ReceiveUserID INT, IN Step INT,
  IN Status INT, OUT ID INT, IN DocExpireDate DATETIME)
BEGIN
  INSERT INTO Document_Status (DocID, SendUserID, ReceiveUserID, Step, Status, DocExprieDate, SendDate)
    VALUES (DocID, SendUserID, ReceiveUserID, Step, Status, IFNULL(DocExpireDate, '1900-01-01'), NOW());
  SET ID = LAST_INSERT_ID();
  UPDATE Document_File f SET f.IsRunning = 1 WHERE f.Doc_ID = DocID;
  SET @ReturnValue = ID;
END //

-- 签批：记下意见与签名、印章。Sel 0 签收，2 转发（下一步的接收人已由 PostDocument 写入），
-- 1 强制结束。签批人的这一步记录变为会签中（强制结束为 3），已无待签记录时公文办结
DROP PROCEDURE IF EXISTS sp_Document_PostilDocument //
CREATE PROCEDURE sp_Document_PostilDocument(IN PostilerID INT, IN DocID INT, IN Step INT, IN PostilContent TEXT,
  IN Sel INT, IN PrivateSeal LONGBLOB, IN PublicSeal LONGBLOB)
BEGIN
  INSERT INTO Document_Postil (DocID, Step, PostilerID, PostilDate, PostilContent, PrivateSeal, PublicSeal)
    VALUES (DocID, Step, PostilerID, NOW(), PostilContent, PrivateSeal, PublicSeal);
  SET @ReturnValue = ROW_COUNT();
  IF Sel = 1 THEN
    UPDATE Document_Status s SET s.Status = 3
     WHERE s.DocID = DocID AND s.Step = Step AND s.ReceiveUserID = PostilerID;
    UPDATE Document_Status s SET s.Status = 2 WHERE s.DocID = DocID AND s.Status IN (0, 1);
    UPDATE Document_File f SET f.Doc_Status = 3 WHERE f.Doc_ID = DocID;
  ELSE
    UPDATE Document_Status s SET s.Status = 1
     WHERE s.DocID = DocID AND s.Step = Step AND s.ReceiveUserID = PostilerID AND s.Status = 0;
    IF EXISTS (SELECT 1 FROM Document_Status s WHERE s.DocID = DocID AND s.Status = 0) THEN
      UPDATE Document_File f SET f.Doc_Status = 1 WHERE f.Doc_ID = DocID;
    ELSE
      UPDATE Document_Status s SET s.Status = 2 WHERE s.DocID = DocID AND s.Status = 1;
      UPDATE Document_File f SET f.Doc_Status = 2 WHERE f.Doc_ID = DocID;
    END IF;
  END IF;
END //

-- 流程直接完成（不需签收）：记下意见，本步骤及公文办结
DROP PROCEDURE IF EXISTS sp_Document_PostilFlowDocimentFinish //
CREATE PROCEDURE sp_Document_PostilFlowDocimentFinish(IN PostilerID INT, IN DocID INT, IN Step INT, IN PostilContent TEXT)
BEGIN
  INSERT INTO Document_Postil (DocID, Step, PostilerID, PostilDate, PostilContent, PrivateSeal, PublicSeal)
    VALUES (DocID, Step, PostilerID, NOW(), PostilContent, X'00', X'00');
  SET @ReturnValue = ROW_COUNT();
  UPDATE Document_Status s SET s.Status = 2 WHERE s.DocID = DocID AND s.Status IN (0, 1);
  UPDATE Document_File f SET f.Doc_Status = 2 WHERE f.Doc_ID = DocID;
END //

-- 某一步的签批情况（DocumentView.aspx）：Sel 0 此步的发送人与接收人，Sel 1 此步的签批意见，
-- DocExprieStatus 为是否在办理时限内签批
DROP PROCEDURE IF EXISTS sp_Document_GetSingnatureMes //
CREATE PROCEDURE sp_Document_GetSingnatureMes(IN DocID INT, IN StepID INT, IN Sel TINYINT)
BEGIN
  IF Sel = 0 THEN
    SELECT s.ID, s.SendUserID, s.ReceiveUserID, s.Step, s.Status, s.DocExprieDate, s.SendDate
      FROM Document_Status s WHERE s.DocID = DocID AND s.Step = StepID ORDER BY s.ID;
  ELSE
    SELECT p.Postil_ID, p.PostilerID, p.PostilDate, p.PostilContent, p.PrivateSeal, p.PublicSeal,
           CASE WHEN e.DocExprieDate IS NULL OR e.DocExprieDate <= '1900-01-01' THEN '无时限'
                WHEN p.PostilDate < e.DocExprieDate + INTERVAL 1 DAY THEN '按时办理'
                ELSE '超期办理' END AS DocExprieStatus
      FROM Document_Postil p
      LEFT JOIN Document_Status e ON e.DocID = p.DocID AND e.Step = p.Step AND e.ReceiveUserID = p.PostilerID
     WHERE p.DocID = DocID AND p.Step = StepID ORDER BY p.Postil_ID;
  END IF;
END //

DELIMITER ;
