-- 收文、发文流转（拟稿、登记、传阅、归档）与人事档案：表与存储过程
-- (DocumentFlow + Archives module; MariaDB dialect, re-runnable)

DROP TABLE IF EXISTS DocumentFlow;
CREATE TABLE DocumentFlow (
  DocumentID INT AUTO_INCREMENT PRIMARY KEY,
  RecordID VARCHAR(30) NOT NULL,
  Template VARCHAR(50) NULL,
  Subject VARCHAR(200) NULL,
  Author VARCHAR(50) NULL,
  FileDate DATETIME NULL,
  FileType VARCHAR(10) NULL,
  HtmlPath VARCHAR(200) NULL,
  Status VARCHAR(64) NULL,
  Entitle VARCHAR(200) NULL,
  DepName VARCHAR(50) NULL,
  FileStatus CHAR(2) NOT NULL DEFAULT '0',   -- 0 草稿 1 已发拟稿 2 收文
  FaWenZiHao VARCHAR(50) NULL,
  QianFaName VARCHAR(20) NULL, QianFaDate DATETIME NULL, QianFaContent VARCHAR(200) NULL,
  ShenHeName VARCHAR(20) NULL, ShenHeDate DATETIME NULL, ShenHeContent VARCHAR(200) NULL,
  HeGaoName VARCHAR(20) NULL, HeGaoDate DATETIME NULL, HeGaoContent VARCHAR(200) NULL,
  JiaoDuiName VARCHAR(20) NULL, JiaoDuiDate DATETIME NULL, JiaoDuiContent VARCHAR(200) NULL,
  ZsDanWei VARCHAR(254) NULL,
  CsDanWei VARCHAR(254) NULL,
  YsFs VARCHAR(50) NULL,
  ZhenWen VARCHAR(50) NULL,
  FuJian VARCHAR(50) NULL,
  XuHao VARCHAR(10) NULL,
  FenLeiHao VARCHAR(10) NULL,
  FileMiJi VARCHAR(4) NULL,
  RegisterName VARCHAR(50) NULL,
  RegisterNameDep VARCHAR(50) NULL,
  RegisterDate DATETIME NULL,
  UNIQUE KEY UK_DocumentFlow_RecordID (RecordID)
);

-- 公文箱：WhichBox 1 拟稿收件箱，2 收文登记（登记人自己），3 传阅箱；Status 0 待办，1 已办
DROP TABLE IF EXISTS DocumentFlow_Status;
CREATE TABLE DocumentFlow_Status (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  RecordID VARCHAR(30) NOT NULL,
  SendUserID INT NULL,
  ReceiveUserID INT NULL,
  SendDate DATETIME NULL,
  Status CHAR(2) NOT NULL DEFAULT '0',
  Step INT NOT NULL DEFAULT 0,
  WhichBox CHAR(2) NOT NULL DEFAULT '1',
  KEY IX_DocumentFlow_Status (ReceiveUserID, WhichBox, Status)
);

-- 办理意见：办公室意见、领导批示、承办单位意见、办理结果
DROP TABLE IF EXISTS DocumentFlow_Result;
CREATE TABLE DocumentFlow_Result (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  RecordID VARCHAR(30) NOT NULL,
  OfficeAdvice VARCHAR(200) NULL, OfficeName VARCHAR(20) NULL, OfficeDate DATETIME NULL,
  LeaderAdvice VARCHAR(200) NULL, LeaderName VARCHAR(20) NULL, LeaderDate DATETIME NULL,
  DepAdvice VARCHAR(200) NULL, DepName VARCHAR(20) NULL, DepDate DATETIME NULL,
  ResultAdvice VARCHAR(200) NULL, ResultName VARCHAR(20) NULL, ResultDate DATETIME NULL,
  UNIQUE KEY UK_DocumentFlow_Result (RecordID)
);

-- 归档类别设置与已归档公文
DROP TABLE IF EXISTS DocumentFlow_GuiDangSet;
CREATE TABLE DocumentFlow_GuiDangSet (
  GuiDangID INT AUTO_INCREMENT PRIMARY KEY,
  ClassOne VARCHAR(50) NOT NULL DEFAULT '',
  ClassTwo VARCHAR(50) NOT NULL DEFAULT '',
  ClassThree VARCHAR(50) NOT NULL DEFAULT '',
  Units VARCHAR(50) NULL
);

DROP TABLE IF EXISTS DocumentFlow_GuiDangFile;
CREATE TABLE DocumentFlow_GuiDangFile (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  GuiDangID INT NOT NULL,
  RecordID VARCHAR(30) NOT NULL,
  UserID INT NOT NULL,
  GuiDangDate DATETIME NULL
);

-- 人事档案
DROP TABLE IF EXISTS Archives_Mes;
CREATE TABLE Archives_Mes (
  ArchivesID INT AUTO_INCREMENT PRIMARY KEY,
  Number VARCHAR(50) NULL,
  Nationality VARCHAR(50) NULL,
  IDCard VARCHAR(50) NULL,
  NativePlace VARCHAR(50) NULL,
  StatusOfMarry VARCHAR(50) NULL,
  EducationalLevel VARCHAR(50) NULL,
  Speciality VARCHAR(50) NULL,
  GraduatedWhere VARCHAR(50) NULL,
  InDeptDate VARCHAR(50) NULL,
  Dept VARCHAR(50) NULL,
  Duty VARCHAR(50) NULL,
  StatusOfPolitics VARCHAR(50) NULL,
  AddressOfHome VARCHAR(50) NULL,
  PhoneOfHome VARCHAR(50) NULL,
  Email VARCHAR(50) NULL,
  Photo LONGBLOB NULL,
  StatusOfEducational TEXT NULL,
  ExperiencOfWork TEXT NULL,
  RelationOfSociety TEXT NULL,
  RecordOfEncouragement TEXT NULL,
  StatusOfDuty TEXT NULL,
  RecordOftrain TEXT NULL,
  cMemo VARCHAR(16) NULL
);

DROP TABLE IF EXISTS Archives_UserArchives;
CREATE TABLE Archives_UserArchives (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  ArchivesID INT NOT NULL
);

DELIMITER //

-- 删除公文
DROP PROCEDURE IF EXISTS sp_FileFlow_DeleteFile //
CREATE PROCEDURE sp_FileFlow_DeleteFile(IN RecordID VARCHAR(30))
BEGIN
  DELETE FROM DocumentFlow_Status WHERE DocumentFlow_Status.RecordID = RecordID;
  DELETE FROM DocumentFlow_Result WHERE DocumentFlow_Result.RecordID = RecordID;
  DELETE FROM DocumentFlow WHERE DocumentFlow.RecordID = RecordID;
END //

-- 发送公文：Type 0 拟稿发送、1 拟稿转发（进拟稿收件箱），2 收文登记后转发、3 传阅转发（进传阅箱）；
-- 同一接收人未办的同一公文不重复发送
DROP PROCEDURE IF EXISTS sp_FileFlow_PostDocument //
CREATE PROCEDURE sp_FileFlow_PostDocument(IN RecordID VARCHAR(30), IN SendUserID INT, IN ReceiveUserID INT, IN Type CHAR(2))
BEGIN
  DECLARE box CHAR(2);
  SET box = IF(Type IN ('0', '1'), '1', '3');
  IF EXISTS (SELECT 1 FROM DocumentFlow_Status s WHERE s.RecordID = RecordID AND s.ReceiveUserID = ReceiveUserID AND s.WhichBox = box) THEN
    UPDATE DocumentFlow_Status s SET s.Status = '0', s.SendUserID = SendUserID, s.SendDate = NOW()
      WHERE s.RecordID = RecordID AND s.ReceiveUserID = ReceiveUserID AND s.WhichBox = box;
  ELSE
    INSERT INTO DocumentFlow_Status (RecordID, SendUserID, ReceiveUserID, SendDate, Status, Step, WhichBox)
      VALUES (RecordID, SendUserID, ReceiveUserID, NOW(), '0', 0, box);
  END IF;
  IF Type = '0' THEN
    UPDATE DocumentFlow d SET d.FileStatus = '1' WHERE d.RecordID = RecordID;
  ELSEIF Type = '2' THEN
    UPDATE DocumentFlow_Status s SET s.Status = '1' WHERE s.RecordID = RecordID AND s.ReceiveUserID = SendUserID AND s.WhichBox = '2';
  END IF;
  SET @ReturnValue = 1;
END //

-- 拟稿列表：SelType 0 未发，1 已发
DROP PROCEDURE IF EXISTS sp_FileFlow_GetDraftList //
CREATE PROCEDURE sp_FileFlow_GetDraftList(IN RealName VARCHAR(50), IN Units VARCHAR(50), IN SelType CHAR(2))
BEGIN
  SELECT d.* FROM DocumentFlow d
    WHERE d.Author = RealName AND d.DepName = Units AND d.FileStatus = SelType
    ORDER BY d.FileDate DESC;
END //

-- 校对、核稿、审核、签发意见：SelType 1 校对，2 核稿，3 审核，4 签发
DROP PROCEDURE IF EXISTS sp_FileFlow_UpdateTransact //
CREATE PROCEDURE sp_FileFlow_UpdateTransact(IN RecordID VARCHAR(30), IN TransactName VARCHAR(20), IN TransactContent VARCHAR(200), IN SelType CHAR(2))
BEGIN
  IF SelType = '1' THEN
    UPDATE DocumentFlow d SET d.JiaoDuiName = TransactName, d.JiaoDuiContent = TransactContent, d.JiaoDuiDate = NOW() WHERE d.RecordID = RecordID;
  ELSEIF SelType = '2' THEN
    UPDATE DocumentFlow d SET d.HeGaoName = TransactName, d.HeGaoContent = TransactContent, d.HeGaoDate = NOW() WHERE d.RecordID = RecordID;
  ELSEIF SelType = '3' THEN
    UPDATE DocumentFlow d SET d.ShenHeName = TransactName, d.ShenHeContent = TransactContent, d.ShenHeDate = NOW() WHERE d.RecordID = RecordID;
  ELSEIF SelType = '4' THEN
    UPDATE DocumentFlow d SET d.QianFaName = TransactName, d.QianFaContent = TransactContent, d.QianFaDate = NOW() WHERE d.RecordID = RecordID;
  END IF;
  SET @ReturnValue = ROW_COUNT();
END //

-- 收文登记：登记人及其单位记入公文
DROP PROCEDURE IF EXISTS sp_FileFlow_FileRegister //
CREATE PROCEDURE sp_FileFlow_FileRegister(IN RecordID VARCHAR(30), IN UserID INT, IN FileXuHao VARCHAR(10), IN FileFenLeiHao VARCHAR(10),
  IN FileMiJi VARCHAR(4), IN ZsDanWei VARCHAR(254), IN CsDanWei VARCHAR(254), IN ZhenWen VARCHAR(50), IN FuJian VARCHAR(50),
  IN YsFs VARCHAR(50), IN Entitle VARCHAR(200), IN FaWenZiHao VARCHAR(50))
BEGIN
  UPDATE DocumentFlow d JOIN Accounts_Users u ON u.UserID = UserID
    SET d.XuHao = FileXuHao, d.FenLeiHao = FileFenLeiHao, d.FileMiJi = FileMiJi, d.ZsDanWei = ZsDanWei, d.CsDanWei = CsDanWei,
        d.ZhenWen = ZhenWen, d.FuJian = FuJian, d.YsFs = YsFs, d.Entitle = Entitle, d.FaWenZiHao = FaWenZiHao,
        d.RegisterName = u.RealName, d.RegisterNameDep = u.Units, d.RegisterDate = NOW()
    WHERE d.RecordID = RecordID;
  SET @ReturnValue = (SELECT COUNT(*) FROM DocumentFlow d WHERE d.RecordID = RecordID AND d.RegisterName IS NOT NULL);
END //

-- 传阅办理：Type 1 办公室意见，2 领导批示，3 办理结果，4 承办单位意见
DROP PROCEDURE IF EXISTS sp_FileFlow_FileBanLi //
CREATE PROCEDURE sp_FileFlow_FileBanLi(IN RecordID VARCHAR(30), IN UserName VARCHAR(20), IN FileContent VARCHAR(200), IN Type CHAR(2))
BEGIN
  -- 只改动一行：DAL 以影响行数为 1 判断办理成功
  IF EXISTS (SELECT 1 FROM DocumentFlow_Result r WHERE r.RecordID = RecordID) THEN
    UPDATE DocumentFlow_Result r SET
      r.OfficeAdvice = IF(Type = '1', FileContent, r.OfficeAdvice), r.OfficeName = IF(Type = '1', UserName, r.OfficeName), r.OfficeDate = IF(Type = '1', NOW(), r.OfficeDate),
      r.LeaderAdvice = IF(Type = '2', FileContent, r.LeaderAdvice), r.LeaderName = IF(Type = '2', UserName, r.LeaderName), r.LeaderDate = IF(Type = '2', NOW(), r.LeaderDate),
      r.ResultAdvice = IF(Type = '3', FileContent, r.ResultAdvice), r.ResultName = IF(Type = '3', UserName, r.ResultName), r.ResultDate = IF(Type = '3', NOW(), r.ResultDate),
      r.DepAdvice = IF(Type = '4', FileContent, r.DepAdvice), r.DepName = IF(Type = '4', UserName, r.DepName), r.DepDate = IF(Type = '4', NOW(), r.DepDate)
    WHERE r.RecordID = RecordID;
  ELSE
    INSERT INTO DocumentFlow_Result (RecordID, OfficeAdvice, OfficeName, OfficeDate, LeaderAdvice, LeaderName, LeaderDate,
      ResultAdvice, ResultName, ResultDate, DepAdvice, DepName, DepDate)
    VALUES (RecordID, IF(Type = '1', FileContent, NULL), IF(Type = '1', UserName, NULL), IF(Type = '1', NOW(), NULL),
      IF(Type = '2', FileContent, NULL), IF(Type = '2', UserName, NULL), IF(Type = '2', NOW(), NULL),
      IF(Type = '3', FileContent, NULL), IF(Type = '3', UserName, NULL), IF(Type = '3', NOW(), NULL),
      IF(Type = '4', FileContent, NULL), IF(Type = '4', UserName, NULL), IF(Type = '4', NOW(), NULL));
  END IF;
END //

-- 该类意见是否已经填写
DROP PROCEDURE IF EXISTS sp_FileFlow_FileIsBanLi //
CREATE PROCEDURE sp_FileFlow_FileIsBanLi(IN RecordID VARCHAR(30), IN SelType CHAR(2), OUT IsRegister TINYINT(1))
BEGIN
  SET IsRegister = EXISTS (SELECT 1 FROM DocumentFlow_Result r WHERE r.RecordID = RecordID AND
    CASE SelType WHEN '1' THEN r.OfficeAdvice WHEN '2' THEN r.LeaderAdvice WHEN '3' THEN r.ResultAdvice WHEN '4' THEN r.DepAdvice END IS NOT NULL);
END //

-- 归档类别：Type 'one' 且 WhichClass 空 一级类别；'one' 二级类别（WhichClass 为一级）；'allMes' 全部设置；
-- 否则 Type 为一级、WhichClass 为二级，列三级类别
DROP PROCEDURE IF EXISTS sp_FileFlow_GetGuiDangSet //
CREATE PROCEDURE sp_FileFlow_GetGuiDangSet(IN Type VARCHAR(50), IN WhichClass VARCHAR(50), IN Units VARCHAR(50))
BEGIN
  IF Type = 'one' AND IFNULL(WhichClass, '') = '' THEN
    SELECT DISTINCT g.ClassOne FROM DocumentFlow_GuiDangSet g WHERE g.Units = Units ORDER BY g.ClassOne;
  ELSEIF Type = 'one' THEN
    SELECT DISTINCT g.ClassTwo FROM DocumentFlow_GuiDangSet g WHERE g.Units = Units AND g.ClassOne = WhichClass ORDER BY g.ClassTwo;
  ELSEIF Type = 'allMes' THEN
    SELECT g.GuiDangID, g.ClassOne, g.ClassTwo, g.ClassThree, g.Units FROM DocumentFlow_GuiDangSet g WHERE g.Units = Units
      ORDER BY g.ClassOne, g.ClassTwo, g.ClassThree;
  ELSE
    SELECT DISTINCT g.ClassThree FROM DocumentFlow_GuiDangSet g
      WHERE g.Units = Units AND g.ClassOne = Type AND g.ClassTwo = IFNULL(WhichClass, '') ORDER BY g.ClassThree;
  END IF;
END //

-- 增加归档类别：已存在时 Return 为 0
DROP PROCEDURE IF EXISTS sp_FileFlow_GuiDangSet //
CREATE PROCEDURE sp_FileFlow_GuiDangSet(IN ClassOne VARCHAR(50), IN ClassTwo VARCHAR(50), IN ClassThree VARCHAR(50), IN Units VARCHAR(50), OUT p_Return TINYINT(1))
BEGIN
  IF EXISTS (SELECT 1 FROM DocumentFlow_GuiDangSet g WHERE g.ClassOne = ClassOne AND g.ClassTwo = IFNULL(ClassTwo, '')
             AND g.ClassThree = IFNULL(ClassThree, '') AND g.Units = Units) THEN
    SET p_Return = 0;
  ELSE
    INSERT INTO DocumentFlow_GuiDangSet (ClassOne, ClassTwo, ClassThree, Units) VALUES (ClassOne, IFNULL(ClassTwo, ''), IFNULL(ClassThree, ''), Units);
    SET p_Return = 1;
  END IF;
END //

-- 归档箱：Type 0 本人已办未归档的公文，1 本人已归档的公文
DROP PROCEDURE IF EXISTS sp_FileFlow_GetArchivesFile //
CREATE PROCEDURE sp_FileFlow_GetArchivesFile(IN UserID INT, IN Type CHAR(2))
BEGIN
  IF Type = '1' THEN
    SELECT d.DocumentID, d.RecordID, d.Author, d.Subject, d.FileDate, d.RegisterNameDep FROM DocumentFlow d
      WHERE d.RecordID IN (SELECT f.RecordID FROM DocumentFlow_GuiDangFile f WHERE f.UserID = UserID)
      ORDER BY d.FileDate DESC;
  ELSE
    SELECT d.DocumentID, d.RecordID, d.Author, d.Subject, d.FileDate, d.RegisterNameDep FROM DocumentFlow d
      WHERE d.RecordID IN (SELECT s.RecordID FROM DocumentFlow_Status s WHERE s.ReceiveUserID = UserID AND s.Status = '1')
        AND d.RecordID NOT IN (SELECT f.RecordID FROM DocumentFlow_GuiDangFile f WHERE f.UserID = UserID)
      ORDER BY d.FileDate DESC;
  END IF;
END //

-- 公文归档：按本单位的归档类别归档，返回归档的公文数
DROP PROCEDURE IF EXISTS sp_FileFlow_FileGuiDang //
CREATE PROCEDURE sp_FileFlow_FileGuiDang(IN ClassOne VARCHAR(50), IN ClassTwo VARCHAR(50), IN ClassThree VARCHAR(50), IN RecordID VARCHAR(30), IN UserID INT)
BEGIN
  INSERT INTO DocumentFlow_GuiDangFile (GuiDangID, RecordID, UserID, GuiDangDate)
    SELECT g.GuiDangID, RecordID, UserID, NOW() FROM DocumentFlow_GuiDangSet g JOIN Accounts_Users u ON u.UserID = UserID AND u.Units = g.Units
      WHERE g.ClassOne = ClassOne AND g.ClassTwo = IFNULL(ClassTwo, '') AND g.ClassThree = IFNULL(ClassThree, '')
      LIMIT 1;
  SET @ReturnValue = ROW_COUNT();
END //

-- 人事档案人员查询：SelType all 全部，archives 已建档，noarchives 未建档
DROP PROCEDURE IF EXISTS sp_Archives_GetArchivesUserMesSearch //
CREATE PROCEDURE sp_Archives_GetArchivesUserMesSearch(IN Units VARCHAR(50), IN Dept VARCHAR(50), IN SelType VARCHAR(10))
BEGIN
  SELECT u.UserID, u.RealName, u.Sex, u.Units, u.Dept, u.Duty, u.Phone, u.Email FROM Accounts_Users u
    WHERE u.Units = Units
      AND (IFNULL(Dept, '') = '' OR Dept = '-请选择部门-' OR u.Dept = Dept)
      AND (SelType = 'all'
           OR (SelType = 'archives' AND EXISTS (SELECT 1 FROM Archives_UserArchives a WHERE a.UserID = u.UserID))
           OR (SelType = 'noarchives' AND NOT EXISTS (SELECT 1 FROM Archives_UserArchives a WHERE a.UserID = u.UserID)))
    ORDER BY u.UserID DESC;
END //

-- 建立人事档案：编号重复时 ArchivesID 为 -1；isSelImage 为 0 时不存照片
DROP PROCEDURE IF EXISTS sp_Archives_CreateArchives //
CREATE PROCEDURE sp_Archives_CreateArchives(IN Number VARCHAR(50), IN Nationality VARCHAR(50), IN IDCard VARCHAR(50), IN NativePlace VARCHAR(50),
  IN StatusOfMarry VARCHAR(50), IN EducationalLevel VARCHAR(50), IN Speciality VARCHAR(50), IN GraduatedWhere VARCHAR(50), IN InDeptDate VARCHAR(50),
  IN Dept VARCHAR(50), IN Duty VARCHAR(50), IN StatusOfPolitics VARCHAR(50), IN AddressOfHome VARCHAR(50), IN PhoneOfHome VARCHAR(50),
  IN Email VARCHAR(50), IN Photo LONGBLOB, IN StatusOfEducational TEXT, IN ExperiencOfWork TEXT, IN RelationOfSociety TEXT,
  IN RecordOfEncouragement TEXT, IN StatusOfDuty TEXT, IN RecordOftrain TEXT, IN cMemo VARCHAR(16), OUT ArchivesID INT,
  IN UserID INT, IN isSelImage VARCHAR(2))
BEGIN
  IF EXISTS (SELECT 1 FROM Archives_Mes m WHERE m.Number = Number) THEN
    SET ArchivesID = -1;
  ELSE
    INSERT INTO Archives_Mes (Number, Nationality, IDCard, NativePlace, StatusOfMarry, EducationalLevel, Speciality, GraduatedWhere,
      InDeptDate, Dept, Duty, StatusOfPolitics, AddressOfHome, PhoneOfHome, Email, Photo, StatusOfEducational, ExperiencOfWork,
      RelationOfSociety, RecordOfEncouragement, StatusOfDuty, RecordOftrain, cMemo)
    VALUES (Number, Nationality, IDCard, NativePlace, StatusOfMarry, EducationalLevel, Speciality, GraduatedWhere,
      InDeptDate, Dept, Duty, StatusOfPolitics, AddressOfHome, PhoneOfHome, Email, IF(isSelImage = '1', Photo, NULL), StatusOfEducational,
      ExperiencOfWork, RelationOfSociety, RecordOfEncouragement, StatusOfDuty, RecordOftrain, cMemo);
    SET ArchivesID = LAST_INSERT_ID();
    INSERT INTO Archives_UserArchives (UserID, ArchivesID) VALUES (UserID, ArchivesID);
  END IF;
END //

-- 修改人事档案：IsSelImage 为 1 时换照片；返回该用户的档案数
DROP PROCEDURE IF EXISTS sp_Archives_UpdateArchives //
CREATE PROCEDURE sp_Archives_UpdateArchives(IN Number VARCHAR(50), IN Nationality VARCHAR(50), IN IDCard VARCHAR(50), IN NativePlace VARCHAR(50),
  IN StatusOfMarry VARCHAR(50), IN EducationalLevel VARCHAR(50), IN Speciality VARCHAR(50), IN GraduatedWhere VARCHAR(50), IN InDeptDate VARCHAR(50),
  IN Dept VARCHAR(50), IN Duty VARCHAR(50), IN StatusOfPolitics VARCHAR(50), IN AddressOfHome VARCHAR(50), IN PhoneOfHome VARCHAR(50),
  IN Email VARCHAR(50), IN Photo LONGBLOB, IN StatusOfEducational TEXT, IN ExperiencOfWork TEXT, IN RelationOfSociety TEXT,
  IN RecordOfEncouragement TEXT, IN StatusOfDuty TEXT, IN RecordOftrain TEXT, IN cMemo VARCHAR(16), IN UserID INT, IN IsSelImage VARCHAR(10))
BEGIN
  UPDATE Archives_Mes m JOIN Archives_UserArchives a ON a.ArchivesID = m.ArchivesID
    SET m.Number = Number, m.Nationality = Nationality, m.IDCard = IDCard, m.NativePlace = NativePlace, m.StatusOfMarry = StatusOfMarry,
        m.EducationalLevel = EducationalLevel, m.Speciality = Speciality, m.GraduatedWhere = GraduatedWhere, m.InDeptDate = InDeptDate,
        m.Dept = Dept, m.Duty = Duty, m.StatusOfPolitics = StatusOfPolitics, m.AddressOfHome = AddressOfHome, m.PhoneOfHome = PhoneOfHome,
        m.Email = Email, m.Photo = IF(IsSelImage = '1', Photo, m.Photo), m.StatusOfEducational = StatusOfEducational,
        m.ExperiencOfWork = ExperiencOfWork, m.RelationOfSociety = RelationOfSociety, m.RecordOfEncouragement = RecordOfEncouragement,
        m.StatusOfDuty = StatusOfDuty, m.RecordOftrain = RecordOftrain, m.cMemo = cMemo
    WHERE a.UserID = UserID;
  SET @ReturnValue = (SELECT COUNT(*) FROM Archives_UserArchives a WHERE a.UserID = UserID);
END //

DELIMITER ;
