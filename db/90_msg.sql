-- Msg + SMS: text messages sent through the SMS modem, the replies it hands back,
-- the modem's registration code, and the provinces and cities of the registration form.
-- (Short messages between users live in EOffice_Msg of 02_eofficer.sql.)

-- MsgDetails.aspx reads the message's number, time and source under these names
ALTER TABLE EOffice_Msg
    ADD COLUMN IF NOT EXISTS MsgID INT AS (AutoID) VIRTUAL,
    ADD COLUMN IF NOT EXISTS SendTime DATETIME AS (SendDate) VIRTUAL,
    ADD COLUMN IF NOT EXISTS ApplicationFrom VARCHAR(100) AS (sType) VIRTUAL;

-- Sent text messages; ReceiverIDs holds the mobile numbers, comma-separated
DROP TABLE IF EXISTS Sms_Send;
CREATE TABLE Sms_Send (
    AutoID      INT AUTO_INCREMENT PRIMARY KEY,
    SenderID    INT          NOT NULL,
    RealName    VARCHAR(20)  NULL,
    Units       VARCHAR(50)  NULL,
    ReceiverIDs TEXT         NULL,
    Content     VARCHAR(600) NULL,
    indate      DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_Sms_Send_SenderID (SenderID),
    KEY IX_Sms_Send_Units (Units)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Replies received by the modem
DROP TABLE IF EXISTS Sms_Receive;
CREATE TABLE Sms_Receive (
    AutoID     INT AUTO_INCREMENT PRIMARY KEY,
    ServiceNum VARCHAR(20)  NULL,
    SenderNum  VARCHAR(50)  NULL,
    Content    VARCHAR(600) NULL,
    ReplayDate DATETIME     NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- The modem's registration (serial number and password); the pages use the first row
DROP TABLE IF EXISTS Sms_RegisteCode;
CREATE TABLE Sms_RegisteCode (
    AutoID INT AUTO_INCREMENT PRIMARY KEY,
    Snh    VARCHAR(30) NOT NULL,
    Pwd    VARCHAR(50) NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Provinces and their cities for the registration form
DROP TABLE IF EXISTS EOffice_Province;
CREATE TABLE EOffice_Province (
    AutoID   INT AUTO_INCREMENT PRIMARY KEY,
    Province VARCHAR(50) NOT NULL,
    City     VARCHAR(50) NOT NULL,
    KEY IX_EOffice_Province_Province (Province)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

INSERT INTO EOffice_Province (Province, City) VALUES
('北京','北京'),('天津','天津'),('上海','上海'),('重庆','重庆'),
('河北','石家庄'),('河北','唐山'),('山西','太原'),('内蒙古','呼和浩特'),
('辽宁','沈阳'),('辽宁','大连'),('吉林','长春'),('黑龙江','哈尔滨'),
('江苏','南京'),('江苏','苏州'),('浙江','杭州'),('浙江','宁波'),
('安徽','合肥'),('福建','福州'),('福建','厦门'),('江西','南昌'),
('山东','济南'),('山东','青岛'),('河南','郑州'),('湖北','武汉'),
('湖南','长沙'),('广东','广州'),('广东','深圳'),('广西','南宁'),
('海南','海口'),('四川','成都'),('贵州','贵阳'),('云南','昆明'),
('西藏','拉萨'),('陕西','西安'),('甘肃','兰州'),('青海','西宁'),
('宁夏','银川'),('新疆','乌鲁木齐'),('香港','香港'),('澳门','澳门'),('台湾','台北');

DELIMITER //

-- Keeps the modem's registration code: the new serial number and password replace the old one.
DROP PROCEDURE IF EXISTS sp_EOffice_InsertRegisterCode//
CREATE PROCEDURE sp_EOffice_InsertRegisterCode(IN p_Snh VARCHAR(30), IN p_Pwd VARCHAR(50))
BEGIN
    DELETE FROM Sms_RegisteCode;
    INSERT INTO Sms_RegisteCode (Snh, Pwd) VALUES (p_Snh, p_Pwd);
END//

DELIMITER ;
