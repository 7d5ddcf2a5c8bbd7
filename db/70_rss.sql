-- Rss: feed categories (a tree), feeds, and the pages saved from them as .mht files.

-- ChildID is the category's own number, ParentID that of its parent (0 for a top category).
DROP TABLE IF EXISTS Rss_Type;
CREATE TABLE Rss_Type (
    ChildID INT AUTO_INCREMENT PRIMARY KEY,
    ParentID INT NOT NULL DEFAULT 0,
    ClassName VARCHAR(30),
    Units VARCHAR(50)
);

-- A feed: its address and the category (name and number) it is filed under.
DROP TABLE IF EXISTS Rss;
CREATE TABLE Rss (
    RssID INT AUTO_INCREMENT PRIMARY KEY,
    RssURL VARCHAR(500),
    Category VARCHAR(30),
    ChildClass INT,
    Units VARCHAR(50)
);

-- A saved page: RssName is the .mht file's name, RssURL its path under Rss/ ("Files/x.mht");
-- RssID 0 for a page saved by itself (Add_Html.aspx).
DROP TABLE IF EXISTS Rss_Details;
CREATE TABLE Rss_Details (
    RssDetails_ID INT AUTO_INCREMENT PRIMARY KEY,
    RssID INT NOT NULL DEFAULT 0,
    RssName VARCHAR(100),
    Title VARCHAR(500),
    PubDate DATETIME,
    RssURL VARCHAR(200),
    ChildClass INT,
    Units VARCHAR(50)
);

DELIMITER //

-- The subcategories of one category.
DROP PROCEDURE IF EXISTS sp_Rss_GetChildClass//
CREATE PROCEDURE sp_Rss_GetChildClass(IN p_ParentID INT)
BEGIN
    SELECT t.* FROM Rss_Type t WHERE t.ParentID = p_ParentID ORDER BY t.ChildID;
END//

-- Deletes one category (the BLL walks the subcategories); the status is the rows deleted.
DROP PROCEDURE IF EXISTS sp_Rss_DelTreeNodes//
CREATE PROCEDURE sp_Rss_DelTreeNodes(IN p_ChildID INT)
BEGIN
    DELETE FROM Rss_Type WHERE ChildID = p_ChildID;
    SET @ReturnValue = ROW_COUNT();
END//

DELIMITER ;
