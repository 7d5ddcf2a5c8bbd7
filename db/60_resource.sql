-- Resource: address lists, web addresses, resources with their types, attachments,
-- replies and the users who may manage each type.

DROP TABLE IF EXISTS EOffice_Contact;
CREATE TABLE EOffice_Contact (
    AutoID INT AUTO_INCREMENT PRIMARY KEY,
    BelongsType VARCHAR(30),
    Name VARCHAR(20),
    Sex VARCHAR(2),
    DepName VARCHAR(30),
    Duty VARCHAR(20),
    DepAddress VARCHAR(50),
    DepZip VARCHAR(6),
    DepPhone VARCHAR(50),
    DepFax VARCHAR(50),
    FamilyAddress VARCHAR(50),
    Familyzip VARCHAR(6),
    FamilyPhone VARCHAR(50),
    Mobilephone VARCHAR(50),
    Email VARCHAR(50),
    Others VARCHAR(100),
    CMemo VARCHAR(100),
    UserID INT,
    BelongsDep VARCHAR(50),
    IsPublic TINYINT(1) NOT NULL DEFAULT 0,
    IsRelease TINYINT(1) NOT NULL DEFAULT 0
);

DROP TABLE IF EXISTS EOffice_ContactType;
CREATE TABLE EOffice_ContactType (
    AutoID INT AUTO_INCREMENT PRIMARY KEY,
    UserID INT,
    ContactType VARCHAR(30)
);

DROP TABLE IF EXISTS EOffice_WebAddress;
CREATE TABLE EOffice_WebAddress (
    AutoID INT AUTO_INCREMENT PRIMARY KEY,
    UserID INT,
    WebAddress VARCHAR(100),
    WebName VARCHAR(100),
    sType VARCHAR(20),
    isRelease TINYINT(1) NOT NULL DEFAULT 0
);

-- ChildID is the type's own number, ParentID that of its parent (0 for a top type).
DROP TABLE IF EXISTS Resource_Type;
CREATE TABLE Resource_Type (
    ChildID INT AUTO_INCREMENT PRIMARY KEY,
    ParentID INT NOT NULL DEFAULT 0,
    ClassName VARCHAR(30),
    Units VARCHAR(50)
);

-- ReceiverIDs: 'all', or the user numbers wrapped in commas (",1,5,").
DROP TABLE IF EXISTS Resource_Details;
CREATE TABLE Resource_Details (
    AutoID INT AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(300),
    Summary VARCHAR(300),
    Content LONGTEXT,
    InDate DATETIME,
    ChildClass INT,
    Units VARCHAR(50),
    ReceiverIDs TEXT,
    ReleaseName VARCHAR(20),
    UserID INT
);

DROP TABLE IF EXISTS Resource_AttachFiles;
CREATE TABLE Resource_AttachFiles (
    AutoID INT AUTO_INCREMENT PRIMARY KEY,
    ResourceID INT,
    FileName VARCHAR(300),
    FileSize INT,
    FileVisualPath VARCHAR(255),
    FileAuthor VARCHAR(20)
);

DROP TABLE IF EXISTS Resource_Replay;
CREATE TABLE Resource_Replay (
    AutoID INT AUTO_INCREMENT PRIMARY KEY,
    ResourceID INT,
    NickName VARCHAR(30),
    Content TEXT,
    InDate DATETIME
);

-- The users who may release into and manage a type.
DROP TABLE IF EXISTS Resource_Users;
CREATE TABLE Resource_Users (
    AutoID INT AUTO_INCREMENT PRIMARY KEY,
    ChildID INT,
    UserID INT
);

DELIMITER //

-- Personal (not public) contacts of a user whose name and unit contain the search words.
DROP PROCEDURE IF EXISTS sp_EOffice_GetContactMesBySearch//
CREATE PROCEDURE sp_EOffice_GetContactMesBySearch(IN p_UserID INT, IN p_SName VARCHAR(30), IN p_SDep VARCHAR(30))
BEGIN
    SELECT c.* FROM EOffice_Contact c
    WHERE c.UserID = p_UserID AND c.IsPublic = 0
      AND c.Name LIKE CONCAT('%', IFNULL(p_SName, ''), '%')
      AND IFNULL(c.DepName, '') LIKE CONCAT('%', IFNULL(p_SDep, ''), '%')
    ORDER BY c.AutoID DESC;
END//

-- Common contacts (public ones of the unit, and shared ones) matching the search words.
DROP PROCEDURE IF EXISTS sp_Resource_GetCommContactMesBySearch//
CREATE PROCEDURE sp_Resource_GetCommContactMesBySearch(IN p_Dep VARCHAR(30), IN p_SName VARCHAR(30), IN p_SDep VARCHAR(30))
BEGIN
    SELECT c.* FROM EOffice_Contact c
    WHERE ((c.BelongsDep = p_Dep AND c.IsPublic = 1) OR (c.IsRelease = 1))
      AND c.Name LIKE CONCAT('%', IFNULL(p_SName, ''), '%')
      AND IFNULL(c.DepName, '') LIKE CONCAT('%', IFNULL(p_SDep, ''), '%')
    ORDER BY c.AutoID DESC;
END//

-- A new contact group of a user; status 0 when the user already has a group of that name.
DROP PROCEDURE IF EXISTS sp_Resource_AppendContactType//
CREATE PROCEDURE sp_Resource_AppendContactType(IN p_UserID INT, IN p_ContactType VARCHAR(30))
BEGIN
    IF EXISTS (SELECT 1 FROM EOffice_ContactType t WHERE t.UserID = p_UserID AND t.ContactType = p_ContactType) THEN
        SET @ReturnValue = 0;
    ELSE
        INSERT INTO EOffice_ContactType (UserID, ContactType) VALUES (p_UserID, p_ContactType);
        SET @ReturnValue = LAST_INSERT_ID();
    END IF;
END//

DROP PROCEDURE IF EXISTS sp_Resource_DelContactType//
CREATE PROCEDURE sp_Resource_DelContactType(IN p_AutoID INT)
BEGIN
    DELETE FROM EOffice_ContactType WHERE AutoID = p_AutoID;
    SET @ReturnValue = ROW_COUNT();
END//

-- Renames a group; the user's contacts in it move with it. The group's own update runs last,
-- as the caller reads its row count.
DROP PROCEDURE IF EXISTS sp_Resource_UpdateContactTypeByAutoID//
CREATE PROCEDURE sp_Resource_UpdateContactTypeByAutoID(IN p_AutoID INT, IN p_ContactType VARCHAR(30))
BEGIN
    UPDATE EOffice_Contact c INNER JOIN EOffice_ContactType t ON c.UserID = t.UserID AND c.BelongsType = t.ContactType
    SET c.BelongsType = p_ContactType
    WHERE t.AutoID = p_AutoID AND c.IsPublic = 0;
    UPDATE EOffice_ContactType t SET t.ContactType = p_ContactType WHERE t.AutoID = p_AutoID;
END//

-- Web addresses. SelType 0: the newest of one type of the user (the personal page),
-- 1: all of one type of the user, 2: all of the user, 3: all shared ones.
DROP PROCEDURE IF EXISTS sp_Resource_GetFlWebAddress//
CREATE PROCEDURE sp_Resource_GetFlWebAddress(IN p_UserID INT, IN p_WebType VARCHAR(10), IN p_SelType VARCHAR(10))
BEGIN
    IF p_SelType = '0' THEN
        SELECT w.* FROM EOffice_WebAddress w WHERE w.UserID = p_UserID AND w.sType = p_WebType ORDER BY w.AutoID DESC LIMIT 10;
    ELSEIF p_SelType = '1' THEN
        SELECT w.* FROM EOffice_WebAddress w WHERE w.UserID = p_UserID AND w.sType = p_WebType ORDER BY w.AutoID DESC;
    ELSEIF p_SelType = '2' THEN
        SELECT w.* FROM EOffice_WebAddress w WHERE w.UserID = p_UserID ORDER BY w.AutoID DESC;
    ELSE
        SELECT w.* FROM EOffice_WebAddress w WHERE w.isRelease = 1 ORDER BY w.AutoID DESC;
    END IF;
END//

DROP PROCEDURE IF EXISTS sp_Resource_GetChildClass//
CREATE PROCEDURE sp_Resource_GetChildClass(IN p_ParentID INT)
BEGIN
    SELECT t.* FROM Resource_Type t WHERE t.ParentID = p_ParentID ORDER BY t.ChildID;
END//

-- Deletes one type and who may manage it (the BLL walks the subtypes).
DROP PROCEDURE IF EXISTS sp_Resource_DelTreeNodes//
CREATE PROCEDURE sp_Resource_DelTreeNodes(IN p_ChildID INT)
BEGIN
    DELETE FROM Resource_Users WHERE ChildID = p_ChildID;
    DELETE FROM Resource_Type WHERE ChildID = p_ChildID;
    SET @ReturnValue = ROW_COUNT();
END//

-- A new resource; the status is its AutoID, to which the attachments are then added.
DROP PROCEDURE IF EXISTS sp_Resource_Insert//
CREATE PROCEDURE sp_Resource_Insert(IN p_Title VARCHAR(300), IN p_Summary VARCHAR(300), IN p_Content LONGTEXT,
    IN p_InDate DATETIME, IN p_ChildClass INT, IN p_Units VARCHAR(50), IN p_ReceiverIDs TEXT,
    IN p_ReleaseName VARCHAR(20), IN p_UserID INT)
BEGIN
    INSERT INTO Resource_Details (Title, Summary, Content, InDate, ChildClass, Units, ReceiverIDs, ReleaseName, UserID)
    VALUES (p_Title, p_Summary, p_Content, p_InDate, p_ChildClass, p_Units, p_ReceiverIDs, p_ReleaseName, p_UserID);
    SET @ReturnValue = LAST_INSERT_ID();
END//

DELIMITER ;
