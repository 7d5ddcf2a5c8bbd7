-- 考勤: the tables and procedures of EOffice.EOfficeDAL.Wa, and sp_WA_HolidayAgree of
-- EOffice.EOfficeDAL.Document (the manager's answer to a leave request). Re-runnable.

-- 单位的上下班时间 (only the time of day counts), the minutes around them in which one may
-- register, and WAType (0: 上午上班/下午下班 two registrations a day, 1: four).
DROP TABLE IF EXISTS WorkAttendence_DutyTime;
CREATE TABLE WorkAttendence_DutyTime (
  AutoID INT AUTO_INCREMENT PRIMARY KEY,
  Units VARCHAR(50) NOT NULL,
  OnDutyTimeMorning DATETIME NOT NULL DEFAULT '1900-01-01 08:30:00',
  OffDutyTimeMorning DATETIME NOT NULL DEFAULT '1900-01-01 12:00:00',
  OnDutyTimeAfternoon DATETIME NOT NULL DEFAULT '1900-01-01 13:30:00',
  OffDutyTimeAfternoon DATETIME NOT NULL DEFAULT '1900-01-01 17:30:00',
  OnDutyLimit INT NOT NULL DEFAULT 30,
  OffDutyLimit INT NOT NULL DEFAULT 30,
  WAType TINYINT(1) NOT NULL DEFAULT 0,
  UNIQUE KEY UX_WorkAttendence_DutyTime_Units (Units)
) DEFAULT CHARSET=utf8mb4;
-- Every unit there is gets the default times (Default.aspx and Set.aspx read its row).
INSERT INTO WorkAttendence_DutyTime (Units) SELECT DISTINCT d.Units FROM Accounts_UserDepartment d;

-- 请假类型 of a unit
DROP TABLE IF EXISTS WorkAttendence_HolidayType;
CREATE TABLE WorkAttendence_HolidayType (
  AutoID INT AUTO_INCREMENT PRIMARY KEY,
  Units VARCHAR(50) NOT NULL,
  sType VARCHAR(30) NOT NULL,
  KEY IX_WorkAttendence_HolidayType_Units (Units)
) DEFAULT CHARSET=utf8mb4;
INSERT INTO WorkAttendence_HolidayType (Units, sType)
SELECT DISTINCT d.Units, t.sType FROM Accounts_UserDepartment d
  CROSS JOIN (SELECT '事假' AS sType UNION ALL SELECT '病假' UNION ALL SELECT '年休假') t;

-- 单位的日历: a day with Type 0 is not a work day; days without a row are work days.
DROP TABLE IF EXISTS WorkAttendence_DaySetting;
CREATE TABLE WorkAttendence_DaySetting (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Units VARCHAR(50) NOT NULL,
  `DateTime` DATETIME NOT NULL,
  Type TINYINT(1) NOT NULL DEFAULT 1,
  KEY IX_WorkAttendence_DaySetting (Units, `DateTime`)
) DEFAULT CHARSET=utf8mb4;

-- 考勤记录: one row per user and day. isAbsent: 0 正常, 1 全天请假, 2 下午请假, 3 上午请假.
-- LateTime/LeaveTime in minutes; cMemo holds the leave type.
DROP TABLE IF EXISTS WorkAttendence_DataTwo;
CREATE TABLE WorkAttendence_DataTwo (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  WADate DATETIME NOT NULL,
  OnDutyTime DATETIME NULL,
  OffDutyTime DATETIME NULL,
  isLate TINYINT(1) NOT NULL DEFAULT 0,
  LateTime INT NULL,
  isLeave TINYINT(1) NOT NULL DEFAULT 0,
  LeaveTime INT NULL,
  isAbsent INT NOT NULL DEFAULT 0,
  cMemo VARCHAR(200) NULL,
  UNIQUE KEY UX_WorkAttendence_DataTwo (UserID, WADate)
) DEFAULT CHARSET=utf8mb4;

-- 假单: Status 0 未办理, 1 已办理 (AdviceContent 同意/不同意). TypeAM 2: the first day from the
-- afternoon on; TypePM 3: the last day until noon; 1 otherwise.
DROP TABLE IF EXISTS WorkAttendence_HolidayData;
CREATE TABLE WorkAttendence_HolidayData (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  ReceiveUserID INT NOT NULL,
  Type VARCHAR(30) NULL,
  Reason VARCHAR(200) NULL,
  BeginDate DATETIME NULL,
  EndDate DATETIME NULL,
  TypeAM SMALLINT NOT NULL DEFAULT 1,
  TypePM SMALLINT NOT NULL DEFAULT 1,
  Status TINYINT(1) NOT NULL DEFAULT 0,
  SendDate DATETIME NULL,
  AdviceContent VARCHAR(200) NULL,
  AdviceDate DATETIME NULL,
  KEY IX_WorkAttendence_HolidayData_UserID (UserID),
  KEY IX_WorkAttendence_HolidayData_Receive (ReceiveUserID)
) DEFAULT CHARSET=utf8mb4;

DELIMITER //

-- Whether a day is a work day of the unit.
DROP FUNCTION IF EXISTS fn_WA_IsWorkDay //
CREATE FUNCTION fn_WA_IsWorkDay(p_Units VARCHAR(50), p_Day DATE) RETURNS TINYINT(1) READS SQL DATA
RETURN NOT EXISTS (SELECT 1 FROM WorkAttendence_DaySetting s
                   WHERE s.Units = p_Units AND s.`DateTime` = p_Day AND s.Type = 0) //

-- Wa.UpdateDutyTimeSet: saves the unit's times; status 1 when saved.
DROP PROCEDURE IF EXISTS sp_WA_UpdateDutyTimeSet //
CREATE PROCEDURE sp_WA_UpdateDutyTimeSet(IN p_OnDutyTimeMorning DATETIME, IN p_OffDutyTimeMorning DATETIME,
  IN p_OnDutyTimeAfternoon DATETIME, IN p_OffDutyTimeAfternoon DATETIME, IN p_OnDutyLimit INT,
  IN p_OffDutyLimit INT, IN p_Units VARCHAR(50), IN p_WAType TINYINT(1))
BEGIN
    INSERT INTO WorkAttendence_DutyTime (Units, OnDutyTimeMorning, OffDutyTimeMorning, OnDutyTimeAfternoon,
        OffDutyTimeAfternoon, OnDutyLimit, OffDutyLimit, WAType)
    VALUES (p_Units, p_OnDutyTimeMorning, p_OffDutyTimeMorning, p_OnDutyTimeAfternoon, p_OffDutyTimeAfternoon,
        p_OnDutyLimit, p_OffDutyLimit, IFNULL(p_WAType, 0))
    ON DUPLICATE KEY UPDATE OnDutyTimeMorning = VALUES(OnDutyTimeMorning), OffDutyTimeMorning = VALUES(OffDutyTimeMorning),
        OnDutyTimeAfternoon = VALUES(OnDutyTimeAfternoon), OffDutyTimeAfternoon = VALUES(OffDutyTimeAfternoon),
        OnDutyLimit = VALUES(OnDutyLimit), OffDutyLimit = VALUES(OffDutyLimit), WAType = VALUES(WAType);
    SET @ReturnValue = 1;
END //

-- Wa.SetUnitsDayData (ShowDay.aspx): gives each day of the range that has none a row of the unit's
-- calendar, as a work day; status: the days made.
DROP PROCEDURE IF EXISTS sp_WA_SetUnitsDayData //
CREATE PROCEDURE sp_WA_SetUnitsDayData(IN p_BeginTime DATETIME, IN p_EndTime DATETIME, IN p_Units VARCHAR(50))
BEGIN
    INSERT INTO WorkAttendence_DaySetting (Units, `DateTime`, Type)
    SELECT p_Units, DATE(p_BeginTime) + INTERVAL s.seq DAY, 1 FROM seq_0_to_36600 s
    WHERE s.seq <= DATEDIFF(p_EndTime, p_BeginTime)
        AND NOT EXISTS (SELECT 1 FROM WorkAttendence_DaySetting d
                        WHERE d.Units = p_Units AND d.`DateTime` = DATE(p_BeginTime) + INTERVAL s.seq DAY);
    SET @ReturnValue = ROW_COUNT();
END //

-- Wa.ChangeDaySetting (ShowDay.aspx): the days whose IDs the comma-separated list names become work
-- days (Type 1) or rest days (0); status: the days changed.
DROP PROCEDURE IF EXISTS sp_WA_ChangeDaySetting //
CREATE PROCEDURE sp_WA_ChangeDaySetting(IN p_datetimestr VARCHAR(8000), IN p_Type TINYINT(1))
BEGIN
    UPDATE WorkAttendence_DaySetting d SET d.Type = p_Type WHERE FIND_IN_SET(d.ID, p_datetimestr);
    SET @ReturnValue = ROW_COUNT();
END //

-- Wa.IsAttendence: whether today is a work day of the unit.
DROP PROCEDURE IF EXISTS sp_WA_IsAttendence //
CREATE PROCEDURE sp_WA_IsAttendence(OUT p_IsTrue TINYINT(1), IN p_Units VARCHAR(50))
BEGIN
    SET p_IsTrue = fn_WA_IsWorkDay(p_Units, CURDATE());
END //

-- Wa.IsAllowOnDutyAM: 1 when now is OUTSIDE the time in which one may register (the page then
-- refuses). cType '0' 上班: from LimitTimeCount minutes before BeginTime until EndTime (noon);
-- '1' 下班: from BeginTime (afternoon start) until LimitTimeCount minutes after EndTime.
DROP PROCEDURE IF EXISTS sp_WA_IsAllowOnDutyTwo //
CREATE PROCEDURE sp_WA_IsAllowOnDutyTwo(IN p_BeginTime VARCHAR(50), IN p_EndTime VARCHAR(50),
  IN p_LimitTimeCount INT, IN p_cType CHAR(1), OUT p_IsTrue TINYINT(1))
BEGIN
    DECLARE b DATETIME DEFAULT CAST(p_BeginTime AS DATETIME);
    DECLARE e DATETIME DEFAULT CAST(p_EndTime AS DATETIME);
    IF p_cType = '0' THEN
        SET p_IsTrue = NOT (NOW() BETWEEN b - INTERVAL p_LimitTimeCount MINUTE AND e);
    ELSE
        SET p_IsTrue = NOT (NOW() BETWEEN b AND e + INTERVAL p_LimitTimeCount MINUTE);
    END IF;
    SET p_IsTrue = IFNULL(p_IsTrue, 1);
END //

-- Wa.Attendence: registers now for today. Type '0' 上班 (CompareTime = the on-duty time: later is
-- 迟到), '1'/'2' 下班 (CompareTime = the off-duty time: earlier is 早退; '2' when the morning was
-- not registered). A period already registered keeps its first time. ID: the day's row.
DROP PROCEDURE IF EXISTS sp_WA_SetAttendence //
CREATE PROCEDURE sp_WA_SetAttendence(IN p_StaffID INT, IN p_CompareTime VARCHAR(50), IN p_Type CHAR(1),
  OUT p_ID INT, IN p_IsAbsent INT)
BEGIN
    DECLARE t DATETIME DEFAULT CAST(p_CompareTime AS DATETIME);
    DECLARE late INT DEFAULT GREATEST(TIMESTAMPDIFF(MINUTE, t, NOW()), 0);
    DECLARE early INT DEFAULT GREATEST(TIMESTAMPDIFF(MINUTE, NOW(), t), 0);
    INSERT IGNORE INTO WorkAttendence_DataTwo (UserID, WADate, isAbsent)
    VALUES (p_StaffID, CURDATE(), IFNULL(p_IsAbsent, 0));
    IF p_Type = '0' THEN
        UPDATE WorkAttendence_DataTwo d SET d.OnDutyTime = NOW(), d.isLate = late > 0, d.LateTime = late
        WHERE d.UserID = p_StaffID AND d.WADate = CURDATE() AND d.OnDutyTime IS NULL;
    ELSE
        UPDATE WorkAttendence_DataTwo d SET d.OffDutyTime = NOW(), d.isLeave = early > 0, d.LeaveTime = early
        WHERE d.UserID = p_StaffID AND d.WADate = CURDATE() AND d.OffDutyTime IS NULL;
    END IF;
    SELECT d.ID INTO p_ID FROM WorkAttendence_DataTwo d WHERE d.UserID = p_StaffID AND d.WADate = CURDATE();
END //

-- The counts of a user between two days (today at most; 旷工 = past work days without a row).
DROP PROCEDURE IF EXISTS sp_WA_WaSum //
CREATE PROCEDURE sp_WA_WaSum(IN p_UserID INT, IN p_BeginDate DATE, IN p_EndDate DATE)
BEGIN
    DECLARE u VARCHAR(50);
    DECLARE e DATE DEFAULT LEAST(p_EndDate, CURDATE());
    SELECT a.Units INTO u FROM Accounts_Users a WHERE a.UserID = p_UserID;
    SELECT (SELECT a.RealName FROM Accounts_Users a WHERE a.UserID = p_UserID) AS RealName,
        (SELECT COUNT(*) FROM seq_0_to_36600 s WHERE s.seq <= DATEDIFF(e, p_BeginDate)
            AND fn_WA_IsWorkDay(u, p_BeginDate + INTERVAL s.seq DAY)) AS TotalCount,
        COUNT(CASE WHEN d.OnDutyTime IS NOT NULL OR d.OffDutyTime IS NOT NULL THEN 1 END) AS CurrentCount,
        COUNT(CASE WHEN d.isLate = 1 THEN 1 END) AS LateCount,
        COUNT(CASE WHEN d.isLeave = 1 THEN 1 END) AS LeaveCount,
        COUNT(CASE WHEN d.isAbsent IN (1, 2, 3) THEN 1 END) AS HolidayCount,
        (SELECT COUNT(*) FROM seq_0_to_36600 s WHERE s.seq <= DATEDIFF(LEAST(e, CURDATE() - INTERVAL 1 DAY), p_BeginDate)
            AND fn_WA_IsWorkDay(u, p_BeginDate + INTERVAL s.seq DAY)
            AND NOT EXISTS (SELECT 1 FROM WorkAttendence_DataTwo x
                            WHERE x.UserID = p_UserID AND x.WADate = p_BeginDate + INTERVAL s.seq DAY)) AS AbsentCount
    FROM WorkAttendence_DataTwo d
    WHERE d.UserID = p_UserID AND d.WADate BETWEEN p_BeginDate AND e;
END //

-- Wa.GetWaSumMes: this month's counts.
DROP PROCEDURE IF EXISTS sp_WA_GetWaSumMes //
CREATE PROCEDURE sp_WA_GetWaSumMes(IN p_UserID INT)
BEGIN
    CALL sp_WA_WaSum(p_UserID, CURDATE() - INTERVAL (DAY(CURDATE()) - 1) DAY, CURDATE());
END //

DROP PROCEDURE IF EXISTS sp_WA_GetWaSumMesBySearch //
CREATE PROCEDURE sp_WA_GetWaSumMesBySearch(IN p_UserID INT, IN p_BeginDate DATETIME, IN p_EndDate DATETIME)
BEGIN
    CALL sp_WA_WaSum(p_UserID, DATE(p_BeginDate), DATE(p_EndDate));
END //

-- Wa.GetAllUserWaMes: one user's row of SearchData.aspx.
DROP PROCEDURE IF EXISTS sp_WA_GetAllUserWaMes //
CREATE PROCEDURE sp_WA_GetAllUserWaMes(IN p_UserID INT, IN p_BeginDate DATETIME, IN p_EndDate DATETIME)
BEGIN
    CALL sp_WA_WaSum(p_UserID, DATE(p_BeginDate), DATE(p_EndDate));
END //

-- The days behind a count: Type 1 实际考勤, 2 迟到, 3 早退, 4 请假, 5 旷工.
DROP PROCEDURE IF EXISTS sp_WA_WaList //
CREATE PROCEDURE sp_WA_WaList(IN p_UserID INT, IN p_Type VARCHAR(20), IN p_BeginDate DATE, IN p_EndDate DATE)
BEGIN
    DECLARE u VARCHAR(50);
    SELECT a.Units INTO u FROM Accounts_Users a WHERE a.UserID = p_UserID;
    IF p_Type = '5' THEN
        SELECT DATE_FORMAT(p_BeginDate + INTERVAL s.seq DAY, '%Y-%m-%d') AS WADate, NULL AS OnDutyTime,
            NULL AS OffDutyTime, NULL AS LateTime, NULL AS LeaveTime, NULL AS cMemo
        FROM seq_0_to_36600 s
        WHERE s.seq <= DATEDIFF(LEAST(p_EndDate, CURDATE() - INTERVAL 1 DAY), p_BeginDate)
            AND fn_WA_IsWorkDay(u, p_BeginDate + INTERVAL s.seq DAY)
            AND NOT EXISTS (SELECT 1 FROM WorkAttendence_DataTwo x
                            WHERE x.UserID = p_UserID AND x.WADate = p_BeginDate + INTERVAL s.seq DAY)
        ORDER BY s.seq;
    ELSE
        SELECT DATE_FORMAT(d.WADate, '%Y-%m-%d') AS WADate, DATE_FORMAT(d.OnDutyTime, '%H:%i') AS OnDutyTime,
            DATE_FORMAT(d.OffDutyTime, '%H:%i') AS OffDutyTime, d.LateTime, d.LeaveTime, d.cMemo
        FROM WorkAttendence_DataTwo d
        WHERE d.UserID = p_UserID AND d.WADate BETWEEN p_BeginDate AND p_EndDate
            AND ((p_Type = '1' AND (d.OnDutyTime IS NOT NULL OR d.OffDutyTime IS NOT NULL))
              OR (p_Type = '2' AND d.isLate = 1) OR (p_Type = '3' AND d.isLeave = 1)
              OR (p_Type = '4' AND d.isAbsent IN (1, 2, 3)))
        ORDER BY d.WADate;
    END IF;
END //

-- Wa.GetWAMesTwo: this month's days.
DROP PROCEDURE IF EXISTS sp_WA_GetWAMesTwo //
CREATE PROCEDURE sp_WA_GetWAMesTwo(IN p_UserID INT, IN p_Type VARCHAR(20))
BEGIN
    CALL sp_WA_WaList(p_UserID, p_Type, CURDATE() - INTERVAL (DAY(CURDATE()) - 1) DAY, CURDATE());
END //

DROP PROCEDURE IF EXISTS sp_WA_GetWAMesTwoBySearch //
CREATE PROCEDURE sp_WA_GetWAMesTwoBySearch(IN p_UserID INT, IN p_Type VARCHAR(20), IN p_BeginDate DATETIME, IN p_EndDate DATETIME)
BEGIN
    CALL sp_WA_WaList(p_UserID, p_Type, DATE(p_BeginDate), DATE(p_EndDate));
END //

-- Wa.GetUserIDs: the ids of a unit's users ('全部人员') or of one department, comma-separated.
DROP PROCEDURE IF EXISTS sp_WA_GetUserIDs //
CREATE PROCEDURE sp_WA_GetUserIDs(IN p_Units VARCHAR(50), IN p_Dept VARCHAR(50))
BEGIN
    SELECT GROUP_CONCAT(a.UserID ORDER BY a.UserID) AS IDS FROM Accounts_Users a
    WHERE a.Units = p_Units AND (p_Dept = '全部人员' OR a.Dept = p_Dept) AND a.Dismission = '0';
END //

-- Wa.HolidaySend: a new leave request to ReceiveUserID (counted as 1 row).
DROP PROCEDURE IF EXISTS sp_WA_HolidaySend //
CREATE PROCEDURE sp_WA_HolidaySend(IN p_UserID INT, IN p_ReceiveUserID INT, IN p_Type VARCHAR(30),
  IN p_Reason VARCHAR(200), IN p_BeginDate VARCHAR(20), IN p_EndDate VARCHAR(20), IN p_Status TINYINT(1),
  IN p_TypeAM SMALLINT, IN p_TypePM SMALLINT)
BEGIN
    INSERT INTO WorkAttendence_HolidayData (UserID, ReceiveUserID, Type, Reason, BeginDate, EndDate, Status,
        TypeAM, TypePM, SendDate)
    VALUES (p_UserID, p_ReceiveUserID, p_Type, p_Reason, p_BeginDate, p_EndDate, IFNULL(p_Status, 0),
        p_TypeAM, p_TypePM, NOW());
END //

-- Wa.GetHolidayDetails: a user's own requests, cType '0' 未办理, '1' 已办理; '2' (GetReferenceNum.aspx's
-- reminder) the requests waiting for the user's answer, as Document.GetHolidayDetails' '2' (MyWork.aspx).
DROP PROCEDURE IF EXISTS sp_WA_GetHolidayDetails //
CREATE PROCEDURE sp_WA_GetHolidayDetails(IN p_UserID INT, IN p_cType VARCHAR(10))
BEGIN
    SELECT h.ID, h.Type, h.Reason,
        CONCAT(DATE_FORMAT(h.BeginDate, '%Y-%m-%d'), IF(h.TypeAM = 2, ' 下午', '')) AS BeginDate,
        CONCAT(DATE_FORMAT(h.EndDate, '%Y-%m-%d'), IF(h.TypePM = 3, ' 上午', '')) AS EndDate,
        r.RealName AS ReceiveName, h.SendDate, h.AdviceContent, h.AdviceDate
    FROM WorkAttendence_HolidayData h LEFT JOIN Accounts_Users r ON r.UserID = h.ReceiveUserID
    WHERE IF(p_cType = '2', h.ReceiveUserID = p_UserID AND h.Status = 0, h.UserID = p_UserID AND h.Status = p_cType)
    ORDER BY h.ID DESC;
END //

-- Wa.HolidayDetailsDel: takes a request back.
DROP PROCEDURE IF EXISTS sp_WA_HolidayDetailsDel //
CREATE PROCEDURE sp_WA_HolidayDetailsDel(IN p_ID INT)
BEGIN
    DELETE FROM WorkAttendence_HolidayData WHERE WorkAttendence_HolidayData.ID = p_ID;
END //

-- Document.HolidayAgree: the manager agrees; every work day of the request (of the unit Units)
-- becomes a day of leave, and the request is marked. (The DAL's Num counts the rows of both
-- statements, so its Num==1 holds only for a request without a work day; no caller reads it.)
DROP PROCEDURE IF EXISTS sp_WA_HolidayAgree //
CREATE PROCEDURE sp_WA_HolidayAgree(IN p_TypeID INT, IN p_Units VARCHAR(50))
BEGIN
    INSERT INTO WorkAttendence_DataTwo (UserID, WADate, isAbsent, cMemo)
    SELECT h.UserID, DATE(h.BeginDate) + INTERVAL s.seq DAY,
        CASE WHEN s.seq = 0 AND h.TypeAM = 2 THEN 2
             WHEN s.seq = DATEDIFF(h.EndDate, h.BeginDate) AND h.TypePM = 3 THEN 3 ELSE 1 END,
        h.Type
    FROM WorkAttendence_HolidayData h JOIN seq_0_to_36600 s ON s.seq <= DATEDIFF(h.EndDate, h.BeginDate)
    WHERE h.ID = p_TypeID AND fn_WA_IsWorkDay(p_Units, DATE(h.BeginDate) + INTERVAL s.seq DAY)
    ON DUPLICATE KEY UPDATE isAbsent = VALUES(isAbsent), cMemo = VALUES(cMemo);
    UPDATE WorkAttendence_HolidayData h SET h.Status = 1, h.AdviceContent = '同意', h.AdviceDate = NOW()
    WHERE h.ID = p_TypeID;
END //

-- Document.isHaveHolidayList (Document/MyWork.aspx, FinishedWork.aspx): whether requests wait for
-- the manager UserID (Type 0) or were answered by him (Type 1).
DROP PROCEDURE IF EXISTS sp_Document_GetIsHolidayList //
CREATE PROCEDURE sp_Document_GetIsHolidayList(OUT p_IsTrue TINYINT(1), IN p_UserID INT, IN p_Type TINYINT(1))
BEGIN
    SET p_IsTrue = EXISTS (SELECT 1 FROM WorkAttendence_HolidayData h
                           WHERE h.ReceiveUserID = p_UserID AND h.Status = p_Type);
END //

-- Document.GetHolidayDetails: the requests to the manager UserID, Type '2' waiting, '3' answered.
DROP PROCEDURE IF EXISTS sp_Document_GetHolidayDetails //
CREATE PROCEDURE sp_Document_GetHolidayDetails(IN p_UserID INT, IN p_Type VARCHAR(4))
BEGIN
    SELECT h.ID, u.RealName, h.Type, h.Reason,
        CONCAT(DATE_FORMAT(h.BeginDate, '%Y-%m-%d'), IF(h.TypeAM = 2, ' 下午', '')) AS BeginDate,
        CONCAT(DATE_FORMAT(h.EndDate, '%Y-%m-%d'), IF(h.TypePM = 3, ' 上午', '')) AS EndDate,
        h.SendDate, h.AdviceContent, h.AdviceDate
    FROM WorkAttendence_HolidayData h LEFT JOIN Accounts_Users u ON u.UserID = h.UserID
    WHERE h.ReceiveUserID = p_UserID AND h.Status = IF(p_Type = '3', 1, 0)
    ORDER BY h.ID DESC;
END //

DELIMITER ;
