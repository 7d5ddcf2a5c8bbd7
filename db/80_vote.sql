-- 投票: the tables of EOffice.EOfficeDAL.Vote. Re-runnable.

-- 投票主题. Expired_date is text: 'yyyy-MM-dd', or '0000-00-00' for no end date.
-- Units is 'all' or the voters' ids with a comma on both sides of each (",4,9,").
DROP TABLE IF EXISTS Vote_Item;
CREATE TABLE Vote_Item (
  Vote_ID INT AUTO_INCREMENT PRIMARY KEY,
  Vote_Theme VARCHAR(200) NOT NULL DEFAULT '',
  Vote_Item VARCHAR(200) NULL,
  Vote_Pattern VARCHAR(20) NOT NULL DEFAULT '单选模式',
  IS_Comments VARCHAR(10) NOT NULL DEFAULT '是',
  Vote_Way VARCHAR(20) NOT NULL DEFAULT '记名投票',
  Release_date DATETIME NULL,
  Expired_date VARCHAR(20) NOT NULL DEFAULT '0000-00-00',
  Release_person VARCHAR(50) NULL,
  Units TEXT NULL,
  ReleaseUnits VARCHAR(50) NULL,
  IS_Expired VARCHAR(10) NOT NULL DEFAULT '否'
) DEFAULT CHARSET=utf8mb4;

-- 投票选项 (VID = Vote_Item.Vote_ID)
DROP TABLE IF EXISTS Vote_Topic;
CREATE TABLE Vote_Topic (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  VID INT NOT NULL,
  Vote_Item VARCHAR(200) NOT NULL DEFAULT '',
  Vote_Amount INT NOT NULL DEFAULT 0,
  KEY IX_Vote_Topic_VID (VID)
) DEFAULT CHARSET=utf8mb4;

-- 已投票的用户: one row per user and vote
DROP TABLE IF EXISTS Vote_Check;
CREATE TABLE Vote_Check (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Vote_ID INT NOT NULL,
  User_ID INT NOT NULL,
  User_Name VARCHAR(50) NULL,
  KEY IX_Vote_Check (Vote_ID, User_ID)
) DEFAULT CHARSET=utf8mb4;

-- 每个选项的投票人 (记名投票)
DROP TABLE IF EXISTS Vote_People;
CREATE TABLE Vote_People (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Item_ID INT NOT NULL,
  VID INT NOT NULL,
  Vote_People VARCHAR(50) NULL,
  KEY IX_Vote_People_Item (Item_ID)
) DEFAULT CHARSET=utf8mb4;

-- 投票评论
DROP TABLE IF EXISTS Vote_Replay;
CREATE TABLE Vote_Replay (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Vote_ID INT NOT NULL,
  NickName VARCHAR(50) NULL,
  Content TEXT NULL,
  Indate DATETIME NULL,
  KEY IX_Vote_Replay (Vote_ID)
) DEFAULT CHARSET=utf8mb4;
