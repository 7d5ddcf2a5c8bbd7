-- 新闻、公告：发布新闻的存储过程。
-- 表 EOffice_News、EOffice_NewsAttachFiles、EOffice_NewsComment 由 03_desktop.sql 建立。

DELIMITER $$

-- 发布新闻：插入一条新闻，返回值为新的 ArticleID（DAL 由 ReturnValue 读出，再用它登记附件）
DROP PROCEDURE IF EXISTS sp_EOffice_NewsInsert $$
CREATE PROCEDURE sp_EOffice_NewsInsert(
    IN p_Title VARCHAR(200), IN p_Content LONGTEXT, IN p_sType VARCHAR(30), IN p_Units VARCHAR(2000),
    IN p_ReleaseUnits VARCHAR(50), IN p_InDate DATETIME, IN p_NickName VARCHAR(30), IN p_RealName VARCHAR(20),
    IN p_ReadedNum INT, IN p_Importance VARCHAR(10), IN p_IsComment TINYINT(1))
BEGIN
    INSERT INTO EOffice_News (Title, Content, sType, Units, ReleaseUnits, InDate, NickName, RealName, ReadedNum, Importance, IsComment)
    VALUES (p_Title, p_Content, p_sType, p_Units, p_ReleaseUnits, p_InDate, p_NickName, p_RealName, p_ReadedNum, p_Importance, p_IsComment);
    SET @ReturnValue = LAST_INSERT_ID();
END $$

DELIMITER ;
