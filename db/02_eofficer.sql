-- System tables of EOfficeEOfficeDAL/src/EOfficer.cs and its BLL: the log, online users,
-- the navigation tree and which roles see which node, short messages between users,
-- temporary attachments and login pictures.
-- The navigation rows themselves are in 09_seed.sql.

-- Operation log (login, logout, password changes ...)
DROP TABLE IF EXISTS EOffice_Log;
CREATE TABLE EOffice_Log (
    AutoID        INT AUTO_INCREMENT PRIMARY KEY,
    UserID        INT          NULL,
    RealName      VARCHAR(30)  NULL,
    Units         VARCHAR(50)  NULL,
    Dept          VARCHAR(50)  NULL,
    OperationList VARCHAR(100) NULL,
    inDate        DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP,
    IpAddress     VARCHAR(50)  NULL,
    KEY IX_EOffice_Log_Units (Units, inDate)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Users online; ActiveTime older than 30 minutes = expired (GetExpireUser)
DROP TABLE IF EXISTS EOffice_OnlineUsers;
CREATE TABLE EOffice_OnlineUsers (
    AutoID     INT AUTO_INCREMENT PRIMARY KEY,
    UserID     INT      NOT NULL,
    ActiveTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    LoginTime  DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_EOffice_OnlineUsers_UserID (UserID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Navigation tree (Left.aspx, TreeNodeSet.aspx). A root node has ClassParentID = ClassID;
-- RootID is the root above a node (a root's RootID is itself). ActionID is the Action that
-- Switch.aspx dispatches on ('No' = a folder without a page). ImageType picks the icon in
-- Left.aspx's GetIcon.
DROP TABLE IF EXISTS EOffice_Class;
CREATE TABLE EOffice_Class (
    ClassID       INT         NOT NULL PRIMARY KEY,
    ClassName     VARCHAR(50) NOT NULL,
    ClassParentID INT         NOT NULL,
    RootID        INT         NOT NULL,
    ImageType     INT         NOT NULL DEFAULT 0,
    ActionID      VARCHAR(30) NOT NULL DEFAULT 'No',
    OrderID       INT         NOT NULL DEFAULT 0,
    KEY IX_EOffice_Class_RootID (RootID),
    KEY IX_EOffice_Class_ClassParentID (ClassParentID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Navigation nodes granted to each role (TreeNodeSet.aspx)
DROP TABLE IF EXISTS EOffice_RoleClass;
CREATE TABLE EOffice_RoleClass (
    AutoID        INT AUTO_INCREMENT PRIMARY KEY,
    ClassID       INT NOT NULL,
    ClassParentID INT NOT NULL,
    RoleID        INT NOT NULL,
    KEY IX_EOffice_RoleClass_RoleID (RoleID, ClassID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Short messages between users (Status 1 = read; SenderStatus/ReceiverStatus 1 = deleted by that side)
DROP TABLE IF EXISTS EOffice_Msg;
CREATE TABLE EOffice_Msg (
    AutoID         INT AUTO_INCREMENT PRIMARY KEY,
    ReceiverID     INT          NOT NULL,
    SenderID       INT          NOT NULL,
    MsgContent     VARCHAR(255) NULL,
    SendDate       DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Status         INT          NOT NULL DEFAULT 0,
    sType          VARCHAR(100) NULL,
    SenderStatus   INT          NOT NULL DEFAULT 0,
    ReceiverStatus INT          NOT NULL DEFAULT 0,
    KEY IX_EOffice_Msg_ReceiverID (ReceiverID),
    KEY IX_EOffice_Msg_SenderID (SenderID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Attachments uploaded before the mail they belong to is sent
DROP TABLE IF EXISTS EOffice_TmpAttachFiles;
CREATE TABLE EOffice_TmpAttachFiles (
    AutoID         INT AUTO_INCREMENT PRIMARY KEY,
    UserID         INT          NOT NULL,
    FileName       VARCHAR(300) NULL,
    FileSize       INT          NOT NULL DEFAULT 0,
    FileVisualPath VARCHAR(255) NULL,
    FileAuthor     VARCHAR(20)  NULL,
    KEY IX_EOffice_TmpAttachFiles_UserID (UserID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Login page pictures by day of the year (dates are stored in the year 1900)
DROP TABLE IF EXISTS EOffice_LoginPic;
CREATE TABLE EOffice_LoginPic (
    LoginPicID INT AUTO_INCREMENT PRIMARY KEY,
    PicName    VARCHAR(255) NOT NULL,
    BeginDate  DATETIME     NOT NULL,
    EndDate    DATETIME     NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;


DELIMITER //

-- EOfficer.ModifyOnlineUsers (at login): refreshes the user's ActiveTime, or enters the user
-- as online. Returns 1.
DROP PROCEDURE IF EXISTS sp_EOffice_ModifyOnlineUsers //
CREATE PROCEDURE sp_EOffice_ModifyOnlineUsers(IN UserID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM EOffice_OnlineUsers o WHERE o.UserID = UserID) THEN
        UPDATE EOffice_OnlineUsers o SET o.ActiveTime = NOW() WHERE o.UserID = UserID;
    ELSE
        INSERT INTO EOffice_OnlineUsers (UserID, ActiveTime, LoginTime) VALUES (UserID, NOW(), NOW());
    END IF;
    SET @ReturnValue = 1;
END //

-- EOfficer.GetOnlineUserMes(userID), for a user who is not the super manager: the online
-- users of that user's unit.
DROP PROCEDURE IF EXISTS sp_EOffice_GetOnlineUserMes //
CREATE PROCEDURE sp_EOffice_GetOnlineUserMes(IN UserID INT)
BEGIN
    SELECT u.UserID, u.RealName, u.Units, u.Dept, u.Phone, u.Email
      FROM Accounts_Users u
     WHERE u.UserID IN (SELECT o.UserID FROM EOffice_OnlineUsers o)
       AND u.Units = (SELECT me.Units FROM Accounts_Users me WHERE me.UserID = UserID)
     ORDER BY u.UserID;
END //

-- Left.aspx: the root nodes of the navigation tree the user sees.
-- IsManager '1' (super or unit manager): every node. Otherwise the nodes granted to the
-- user's roles; a user without a role gets those of the default role
-- (系统默认角色 / 系统全局角色, the one the super manager sets in TreeNodeSet.aspx).
DROP PROCEDURE IF EXISTS sp_Tree_GetShowClass //
CREATE PROCEDURE sp_Tree_GetShowClass(IN NickName VARCHAR(30), IN IsManager VARCHAR(2))
BEGIN
    DECLARE v_userID INT DEFAULT 0;
    SELECT u.UserID INTO v_userID FROM Accounts_Users u WHERE u.NickName = NickName LIMIT 1;

    SELECT c.ClassID, c.ClassName, c.ClassParentID, c.RootID, c.ImageType, c.ActionID, c.OrderID
      FROM EOffice_Class c
     WHERE c.ClassID = c.ClassParentID
       AND (IsManager = '1'
            OR c.ClassID IN (
                SELECT rc.ClassID FROM EOffice_RoleClass rc
                 WHERE rc.RoleID IN (SELECT ur.RoleID FROM Accounts_UserRoles ur WHERE ur.UserID = v_userID)
                    OR (NOT EXISTS (SELECT 1 FROM Accounts_UserRoles ur2 WHERE ur2.UserID = v_userID)
                        AND rc.RoleID IN (SELECT r.RoleID FROM Accounts_Roles r
                                           WHERE r.Description = '系统默认角色' AND r.Units = '系统全局角色'))))
     ORDER BY c.OrderID, c.ClassID;
END //

-- Left.aspx: every node below the root ClassParentID (all levels; Left.aspx builds the levels
-- from ClassParentID) that the user sees, by the same rule as sp_Tree_GetShowClass.
DROP PROCEDURE IF EXISTS sp_Tree_GetChildClass //
CREATE PROCEDURE sp_Tree_GetChildClass(IN ClassParentID INT, IN NickName VARCHAR(30), IN IsManager VARCHAR(2))
BEGIN
    DECLARE v_userID INT DEFAULT 0;
    SELECT u.UserID INTO v_userID FROM Accounts_Users u WHERE u.NickName = NickName LIMIT 1;

    SELECT c.ClassID, c.ClassName, c.ClassParentID, c.RootID, c.ImageType, c.ActionID, c.OrderID
      FROM EOffice_Class c
     WHERE c.RootID = ClassParentID
       AND c.ClassID <> c.ClassParentID
       AND (IsManager = '1'
            OR c.ClassID IN (
                SELECT rc.ClassID FROM EOffice_RoleClass rc
                 WHERE rc.RoleID IN (SELECT ur.RoleID FROM Accounts_UserRoles ur WHERE ur.UserID = v_userID)
                    OR (NOT EXISTS (SELECT 1 FROM Accounts_UserRoles ur2 WHERE ur2.UserID = v_userID)
                        AND rc.RoleID IN (SELECT r.RoleID FROM Accounts_Roles r
                                           WHERE r.Description = '系统默认角色' AND r.Units = '系统全局角色'))))
     ORDER BY c.OrderID, c.ClassID;
END //

-- TreeNodeSet.aspx: every node below the root Class_id (all levels), unfiltered.
DROP PROCEDURE IF EXISTS sp_Tree_GetRoleChildClass //
CREATE PROCEDURE sp_Tree_GetRoleChildClass(IN Class_id INT)
BEGIN
    SELECT c.ClassID, c.ClassName, c.ClassParentID, c.RootID, c.ImageType, c.ActionID, c.OrderID
      FROM EOffice_Class c
     WHERE c.RootID = Class_id
       AND c.ClassID <> c.ClassParentID
     ORDER BY c.OrderID, c.ClassID;
END //

-- TreeNodeSet.aspx: whether the role holds the node; returns the number of matching
-- EOffice_RoleClass rows (> 0 = checked).
DROP PROCEDURE IF EXISTS sp_EOffice_GetRoleClass //
CREATE PROCEDURE sp_EOffice_GetRoleClass(IN ClassID INT, IN ClassParentID INT, IN RoleID INT)
BEGIN
    DECLARE v_count INT DEFAULT 0;
    SELECT COUNT(*) INTO v_count
      FROM EOffice_RoleClass rc
     WHERE rc.ClassID = ClassID AND rc.RoleID = RoleID;
    SET @ReturnValue = v_count;
END //

DELIMITER ;
