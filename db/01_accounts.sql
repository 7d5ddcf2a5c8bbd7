-- Accounts: users, units/departments, duties, roles and permissions.
-- Tables and stored procedures of EOfficeAccountsDAL (User.cs, Role.cs, Dept.cs).
-- MariaDB dialect; the SQL Server stand-in calls the procedures as CALL name(...), sets
-- @ReturnValue = 0 before each call and reads it back as the procedure's return status.
-- Every column inside a procedure body is qualified, because a parameter shadows a column
-- of the same name.

DROP TABLE IF EXISTS Accounts_Users;
CREATE TABLE Accounts_Users (
    UserID      INT AUTO_INCREMENT PRIMARY KEY,
    NickName    VARCHAR(30)   NOT NULL,               -- login name
    Password    VARBINARY(20) NULL,                   -- SHA1 of the UTF-16LE password (Utility.EncryptPassword)
    RealName    VARCHAR(30)   NULL,
    Email       VARCHAR(255)  NULL,
    Sex         VARCHAR(2)    NULL,                   -- 男 / 女
    Birthday    VARCHAR(10)   NULL,                   -- yyyy-MM-dd as text
    Phone       VARCHAR(50)   NULL,
    Mobile      VARCHAR(50)   NULL,
    Units       VARCHAR(50)   NULL,                   -- unit (单位) name
    Dept        VARCHAR(50)   NULL,                   -- department name
    Duty        VARCHAR(30)   NULL,
    IsNeedKey   TINYINT(1)    NOT NULL DEFAULT 0,     -- needs a USB key (Bit)
    Dismission  VARCHAR(2)    NOT NULL DEFAULT '0',   -- '1' = left the company
    Distinction VARBINARY(20) NULL,                   -- SHA1 marking super / unit manager / common user
    UNIQUE KEY UK_Accounts_Users_NickName (NickName),
    KEY IX_Accounts_Users_Units (Units, Dept)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Departments of each unit (单位 -> 部门)
DROP TABLE IF EXISTS Accounts_UserDepartment;
CREATE TABLE Accounts_UserDepartment (
    AutoID INT AUTO_INCREMENT PRIMARY KEY,
    Units  VARCHAR(50) NOT NULL,
    Dept   VARCHAR(50) NOT NULL,
    KEY IX_Accounts_UserDepartment (Units, Dept)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Duties of each unit
DROP TABLE IF EXISTS Accounts_Duty;
CREATE TABLE Accounts_Duty (
    DutyID INT AUTO_INCREMENT PRIMARY KEY,
    Units  VARCHAR(50) NOT NULL,
    Duty   VARCHAR(30) NOT NULL,
    KEY IX_Accounts_Duty (Units, Duty)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Whether a unit's manager may grant the first-level (Belongs=1) permission categories
DROP TABLE IF EXISTS Accounts_UnitsPower;
CREATE TABLE Accounts_UnitsPower (
    AutoID     INT AUTO_INCREMENT PRIMARY KEY,
    Units      VARCHAR(50) NOT NULL,
    UnitsPower TINYINT(1)  NOT NULL DEFAULT 0,        -- read as (bool)
    UNIQUE KEY UK_Accounts_UnitsPower_Units (Units)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

DROP TABLE IF EXISTS Accounts_Roles;
CREATE TABLE Accounts_Roles (
    RoleID      INT AUTO_INCREMENT PRIMARY KEY,
    Description VARCHAR(50) NOT NULL,                 -- role name
    Units       VARCHAR(50) NOT NULL                  -- owning unit; '系统全局角色' for the default role
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

DROP TABLE IF EXISTS Accounts_UserRoles;
CREATE TABLE Accounts_UserRoles (
    UserID INT NOT NULL,
    RoleID INT NOT NULL,
    PRIMARY KEY (UserID, RoleID),
    KEY IX_Accounts_UserRoles_RoleID (RoleID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

DROP TABLE IF EXISTS Accounts_PermissionCategorys;
CREATE TABLE Accounts_PermissionCategorys (
    CategoryID  INT AUTO_INCREMENT PRIMARY KEY,
    Description VARCHAR(50) NOT NULL,
    Belongs     INT NOT NULL DEFAULT 0                -- 1 = first-level category (only for units with UnitsPower)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- PermissionID is the permission code itself (EOfficeCommon Enums.cs)
DROP TABLE IF EXISTS Accounts_Permissions;
CREATE TABLE Accounts_Permissions (
    PermissionID INT NOT NULL PRIMARY KEY,
    Description  VARCHAR(50) NOT NULL,
    CategoryID   INT NOT NULL,
    KEY IX_Accounts_Permissions_CategoryID (CategoryID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

DROP TABLE IF EXISTS Accounts_RolePermissions;
CREATE TABLE Accounts_RolePermissions (
    RoleID       INT NOT NULL,
    PermissionID INT NOT NULL,
    PRIMARY KEY (RoleID, PermissionID),
    KEY IX_Accounts_RolePermissions_PermissionID (PermissionID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;


DELIMITER //

-- User.DelUser: deletes the user and the user's role links; returns the number of users deleted.
DROP PROCEDURE IF EXISTS sp_Accounts_DelUser //
CREATE PROCEDURE sp_Accounts_DelUser(IN UserID INT)
BEGIN
    DELETE FROM Accounts_UserRoles WHERE Accounts_UserRoles.UserID = UserID;
    DELETE FROM Accounts_Users WHERE Accounts_Users.UserID = UserID;
    SET @ReturnValue = ROW_COUNT();
END //

-- User.SetUserDismission: marks the user as dismissed; returns the number of users so marked.
DROP PROCEDURE IF EXISTS sp_Accounts_SetUserDismission //
CREATE PROCEDURE sp_Accounts_SetUserDismission(IN UserID INT)
BEGIN
    DECLARE v_count INT DEFAULT 0;
    SELECT COUNT(*) INTO v_count FROM Accounts_Users u WHERE u.UserID = UserID;
    UPDATE Accounts_Users u SET u.Dismission = '1' WHERE u.UserID = UserID;
    SET @ReturnValue = v_count;
END //

-- User.SetDeptManager: the unit's current manager (Distinction = EncDeptDistinction) becomes a
-- common user (EncCommDistinction), then the given user becomes the unit's manager.
-- Returns 1 when the user exists, else 0.
DROP PROCEDURE IF EXISTS sp_Accounts_SetDeptManager //
CREATE PROCEDURE sp_Accounts_SetDeptManager(
    IN UserID INT,
    IN Units VARCHAR(50),
    IN EncDeptDistinction VARBINARY(20),
    IN EncCommDistinction VARBINARY(20))
BEGIN
    DECLARE v_count INT DEFAULT 0;
    SELECT COUNT(*) INTO v_count FROM Accounts_Users u WHERE u.UserID = UserID;
    IF v_count > 0 THEN
        UPDATE Accounts_Users u
           SET u.Distinction = EncCommDistinction
         WHERE u.Units = Units AND u.Distinction = EncDeptDistinction AND u.UserID <> UserID;
        UPDATE Accounts_Users u
           SET u.Distinction = EncDeptDistinction
         WHERE u.UserID = UserID;
    END IF;
    SET @ReturnValue = v_count;
END //

-- User.SetSuperManager: there is one super manager; the current one (Distinction =
-- EncSuperDistinction) becomes a common user (EncCommDistinction) and the given user takes over.
-- The page signs the caller out afterwards. Returns 1 when the user exists, else 0.
DROP PROCEDURE IF EXISTS sp_Accounts_SetSuperManager //
CREATE PROCEDURE sp_Accounts_SetSuperManager(
    IN UserID INT,
    IN EncSuperDistinction VARBINARY(20),
    IN EncCommDistinction VARBINARY(20))
BEGIN
    DECLARE v_count INT DEFAULT 0;
    SELECT COUNT(*) INTO v_count FROM Accounts_Users u WHERE u.UserID = UserID;
    IF v_count > 0 THEN
        UPDATE Accounts_Users u
           SET u.Distinction = EncCommDistinction
         WHERE u.Distinction = EncSuperDistinction AND u.UserID <> UserID;
        UPDATE Accounts_Users u
           SET u.Distinction = EncSuperDistinction
         WHERE u.UserID = UserID;
    END IF;
    SET @ReturnValue = v_count;
END //

-- Role.SetUnitsPower: switches a unit's UnitsPower on/off; returns the number of rows switched.
DROP PROCEDURE IF EXISTS sp_Accounts_UnitsPower //
CREATE PROCEDURE sp_Accounts_UnitsPower(IN AutoID INT)
BEGIN
    DECLARE v_count INT DEFAULT 0;
    SELECT COUNT(*) INTO v_count FROM Accounts_UnitsPower p WHERE p.AutoID = AutoID;
    UPDATE Accounts_UnitsPower p
       SET p.UnitsPower = CASE WHEN p.UnitsPower = 0 THEN 1 ELSE 0 END
     WHERE p.AutoID = AutoID;
    SET @ReturnValue = v_count;
END //

-- Role.DelRole: deletes the role with its permissions, its user links and its navigation
-- nodes (EOffice_RoleClass, created by 02_eofficer.sql); returns the number of roles deleted.
DROP PROCEDURE IF EXISTS sp_Accounts_DelRole //
CREATE PROCEDURE sp_Accounts_DelRole(IN RoleID INT)
BEGIN
    DELETE FROM Accounts_RolePermissions WHERE Accounts_RolePermissions.RoleID = RoleID;
    DELETE FROM Accounts_UserRoles WHERE Accounts_UserRoles.RoleID = RoleID;
    DELETE FROM EOffice_RoleClass WHERE EOffice_RoleClass.RoleID = RoleID;
    DELETE FROM Accounts_Roles WHERE Accounts_Roles.RoleID = RoleID;
    SET @ReturnValue = ROW_COUNT();
END //

-- Role.AddPermission: gives the role a permission; returns 1 when added, 0 when the role
-- already had it.
DROP PROCEDURE IF EXISTS sp_Accounts_AddPermissionToRole //
CREATE PROCEDURE sp_Accounts_AddPermissionToRole(IN RoleID INT, IN PermissionID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Accounts_RolePermissions rp
                WHERE rp.RoleID = RoleID AND rp.PermissionID = PermissionID) THEN
        SET @ReturnValue = 0;
    ELSE
        INSERT INTO Accounts_RolePermissions (RoleID, PermissionID) VALUES (RoleID, PermissionID);
        SET @ReturnValue = 1;
    END IF;
END //

-- Role.AddUserToRole: puts the user into the role; returns 1 when added, 0 when already in it.
DROP PROCEDURE IF EXISTS sp_Accounts_AddUserToRole //
CREATE PROCEDURE sp_Accounts_AddUserToRole(IN UserID INT, IN RoleID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Accounts_UserRoles ur
                WHERE ur.UserID = UserID AND ur.RoleID = RoleID) THEN
        SET @ReturnValue = 0;
    ELSE
        INSERT INTO Accounts_UserRoles (UserID, RoleID) VALUES (UserID, RoleID);
        SET @ReturnValue = 1;
    END IF;
END //

-- Role.GetAllRoleUserMesSearch: users of a unit (and department) with or without a role.
--   SelType 'norole': users without any role (the C# code adds the Description column itself,
--                     so this result must not have one);
--   SelType 'role':   users with a role, one row per role, Description = the role's name;
--   anything else:    every user, Description = role name or 系统默认角色.
-- Units NULL/'' = every unit; Dept NULL/''/'-请选择部门-' = every department of the unit.
DROP PROCEDURE IF EXISTS sp_Accounts_GetAllRoleUserMesSearch //
CREATE PROCEDURE sp_Accounts_GetAllRoleUserMesSearch(
    IN Units VARCHAR(50),
    IN Dept VARCHAR(50),
    IN SelType VARCHAR(10))
BEGIN
    IF SelType = 'norole' THEN
        SELECT u.UserID, u.NickName, u.RealName, u.Units, u.Dept, u.Duty
          FROM Accounts_Users u
         WHERE (Units IS NULL OR Units = '' OR u.Units = Units)
           AND (Dept IS NULL OR Dept = '' OR Dept = '-请选择部门-' OR u.Dept = Dept)
           AND NOT EXISTS (SELECT 1 FROM Accounts_UserRoles ur WHERE ur.UserID = u.UserID)
         ORDER BY u.UserID DESC;
    ELSEIF SelType = 'role' THEN
        SELECT u.UserID, u.NickName, u.RealName, u.Units, u.Dept, u.Duty, r.Description
          FROM Accounts_Users u
          INNER JOIN Accounts_UserRoles ur ON ur.UserID = u.UserID
          INNER JOIN Accounts_Roles r ON r.RoleID = ur.RoleID
         WHERE (Units IS NULL OR Units = '' OR u.Units = Units)
           AND (Dept IS NULL OR Dept = '' OR Dept = '-请选择部门-' OR u.Dept = Dept)
         ORDER BY u.UserID DESC;
    ELSE
        SELECT u.UserID, u.NickName, u.RealName, u.Units, u.Dept, u.Duty,
               COALESCE(r.Description, '系统默认角色') AS Description
          FROM Accounts_Users u
          LEFT JOIN Accounts_UserRoles ur ON ur.UserID = u.UserID
          LEFT JOIN Accounts_Roles r ON r.RoleID = ur.RoleID
         WHERE (Units IS NULL OR Units = '' OR u.Units = Units)
           AND (Dept IS NULL OR Dept = '' OR Dept = '-请选择部门-' OR u.Dept = Dept)
         ORDER BY u.UserID DESC;
    END IF;
END //

-- Dept.InsertDeptMes: adds a department to a unit (a new unit also gets its
-- Accounts_UnitsPower row, switched off); returns 1 when added, 0 when it already existed.
DROP PROCEDURE IF EXISTS sp_Accounts_CreateDepartment //
CREATE PROCEDURE sp_Accounts_CreateDepartment(IN Units VARCHAR(50), IN Dept VARCHAR(30))
BEGIN
    IF EXISTS (SELECT 1 FROM Accounts_UserDepartment d WHERE d.Units = Units AND d.Dept = Dept) THEN
        SET @ReturnValue = 0;
    ELSE
        INSERT INTO Accounts_UserDepartment (Units, Dept) VALUES (Units, Dept);
        IF NOT EXISTS (SELECT 1 FROM Accounts_UnitsPower p WHERE p.Units = Units) THEN
            INSERT INTO Accounts_UnitsPower (Units, UnitsPower) VALUES (Units, 0);
            -- a new unit starts with the default duty times of work attendance (db/85)
            INSERT IGNORE INTO WorkAttendence_DutyTime (Units) VALUES (Units);
        END IF;
        SET @ReturnValue = 1;
    END IF;
END //

-- Dept.DelDeptMes: deletes a department; when its unit has no department left, the unit's
-- Accounts_UnitsPower row goes too. Returns the number of departments deleted.
DROP PROCEDURE IF EXISTS sp_Accounts_DelDeptMes //
CREATE PROCEDURE sp_Accounts_DelDeptMes(IN AutoID INT)
BEGIN
    DECLARE v_units VARCHAR(50) DEFAULT NULL;
    DECLARE v_count INT DEFAULT 0;
    SELECT d.Units INTO v_units FROM Accounts_UserDepartment d WHERE d.AutoID = AutoID LIMIT 1;
    DELETE FROM Accounts_UserDepartment WHERE Accounts_UserDepartment.AutoID = AutoID;
    SET v_count = ROW_COUNT();
    IF v_count > 0 AND NOT EXISTS (SELECT 1 FROM Accounts_UserDepartment d WHERE d.Units = v_units) THEN
        DELETE FROM Accounts_UnitsPower WHERE Accounts_UnitsPower.Units = v_units;
    END IF;
    SET @ReturnValue = v_count;
END //

-- Dept.GetUserMesByDeptAutoID: number of users in the department (by its AutoID).
DROP PROCEDURE IF EXISTS sp_Accounts_GetUserMesByDeptAutoID //
CREATE PROCEDURE sp_Accounts_GetUserMesByDeptAutoID(IN AutoID INT)
BEGIN
    DECLARE v_count INT DEFAULT 0;
    SELECT COUNT(*) INTO v_count
      FROM Accounts_Users u
      INNER JOIN Accounts_UserDepartment d ON d.Units = u.Units AND d.Dept = u.Dept
     WHERE d.AutoID = AutoID;
    SET @ReturnValue = v_count;
END //

-- Dept.GetuserMesByDutyAutoID: number of users holding the duty (by its DutyID).
DROP PROCEDURE IF EXISTS sp_Accounts_GetuserMesByDutyAutoID //
CREATE PROCEDURE sp_Accounts_GetuserMesByDutyAutoID(IN AutoID INT)
BEGIN
    DECLARE v_count INT DEFAULT 0;
    SELECT COUNT(*) INTO v_count
      FROM Accounts_Users u
      INNER JOIN Accounts_Duty d ON d.Units = u.Units AND d.Duty = u.Duty
     WHERE d.DutyID = AutoID;
    SET @ReturnValue = v_count;
END //

DELIMITER ;
