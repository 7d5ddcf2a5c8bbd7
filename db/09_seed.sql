-- Seed rows: the administrator account with its unit, department, duty and role, the
-- permission codes (EOfficeCommon/src/Enums.cs) and the navigation tree (Switch.aspx.cs).

-- Unit 总公司 with its department, duty and UnitsPower (its manager may grant every category)
INSERT INTO Accounts_UserDepartment (AutoID, Units, Dept) VALUES (1, '总公司', '办公室');
INSERT INTO Accounts_Duty (DutyID, Units, Duty) VALUES (1, '总公司', '主任');
INSERT INTO Accounts_UnitsPower (AutoID, Units, UnitsPower) VALUES (1, '总公司', 1);

-- Administrator: NickName admin, password admin.
-- Password    = SHA1 over the UTF-16LE bytes of 'admin' (Utility.EncryptPassword).
-- Distinction = the same over 'SUPER_MANAGER_PASSWORD_PLACEHOLDER', which BasePage.IsSuperManager
--               checks, so the administrator is the super manager.
INSERT INTO Accounts_Users
    (UserID, NickName, Password, RealName, Email, Sex, Birthday, Phone, Mobile,
     Units, Dept, Duty, IsNeedKey, Dismission, Distinction)
VALUES
    (1, 'admin', 0x7c87541fd3f3ef5016e12d411900c87a6046a8e8, '系统管理员', '', '男', '', '', '',
     '总公司', '办公室', '主任', 0, '0', 0x9e619cccccc7f31e543dbc1612ed52bca59f709f);

-- Roles: the administrators' role, and the default role (Role.GetDefaultRole) whose navigation
-- nodes users without a role see.
INSERT INTO Accounts_Roles (RoleID, Description, Units) VALUES
    (1, '系统管理员', '总公司'),
    (2, '系统默认角色', '系统全局角色');
INSERT INTO Accounts_UserRoles (UserID, RoleID) VALUES (1, 1);

-- Permission categories (Belongs 1 = first-level, offered only where the unit has UnitsPower)
INSERT INTO Accounts_PermissionCategorys (CategoryID, Description, Belongs) VALUES
    (1,  '帐号管理', 1),
    (2,  '系统管理', 1),
    (3,  '系统日志', 1),
    (4,  '考勤管理', 0),
    (5,  '信息发布', 0),
    (6,  '公文模板', 0),
    (7,  '公文管理', 0),
    (8,  '公文流转', 0),
    (9,  '收文管理', 0),
    (10, '档案管理', 0),
    (11, '电子邮件', 0),
    (12, '通讯录',   0),
    (13, '网络硬盘', 0),
    (14, '资源管理', 0),
    (15, '信息显示', 0);

-- Every permission code of Enums.cs (the enum it comes from in brackets)
INSERT INTO Accounts_Permissions (PermissionID, Description, CategoryID) VALUES
    (104,    '修改用户部门',             1),   -- AccountsPermissions.ModifyUserDep
    (105,    '修改用户密码',             1),   -- AccountsPermissions.ModifyUserPwd
    (716283, '系统管理',                 2),   -- IsManage.isManage
    (290,    '查看其他部门日志',         3),   -- ShowOthersLog.DisplayDep
    (291,    '删除日志',                 3),   -- ShowOthersLog.DisplayDel
    (292,    '导出日志',                 3),   -- ShowOthersLog.DisplayExport
    (200,    '设置节假日',               4),   -- SetHoliday.SetH
    (201,    '修改节假日',               4),   -- SetHoliday.ModifyH
    (240,    '查询他人考勤',             4),   -- WASearchOthers.SearchOther
    (250,    '向全单位发布信息',         5),   -- ReleaseToOthers.DisplayDep
    (221,    '新建公文模板',             6),   -- DisplayUnits.SetStytle
    (222,    '删除公文模板',             6),   -- DisplayUnits.SetStytleDel
    (223,    '修改公文模板',             6),   -- DisplayUnits.SetStytleModify
    (224,    '共享公文模板',             6),   -- DisplayUnits.SetStytleShare
    (820,    '公文手机短信提醒',         7),   -- Document.AllowAlertByMobilePhone
    (801,    '校对',                     8),   -- DocumentFlow.AllowJiaoDui
    (802,    '核稿',                     8),   -- DocumentFlow.AllowHeGao
    (803,    '审核',                     8),   -- DocumentFlow.AllowShenHe
    (804,    '签发',                     8),   -- DocumentFlow.AllowQianFa
    (270,    '终止收文流程',             9),   -- ReceiveFile.AllowTerminate
    (260,    '查询其他部门档案',         10),  -- ArchivesSearch.DisplayDep
    (280,    '选择其他部门的收件人',     11),  -- MailToOthers.DisplayDep
    (281,    '群发邮件',                 11),  -- MailToOthers.DisplaySendAll
    (282,    '邮件手机短信提醒',         11),  -- MailToOthers.AllowAlertByMobilePhone
    (300,    '发布公共通讯录',           12),  -- AddressList.AllowRelease
    (301,    '管理公共通讯录',           12),  -- AddressList.AllowManage
    (601,    '删除文件',                 13),  -- NetHd.isDel
    (602,    '上传文件',                 13),  -- NetHd.isUpload
    (603,    '新建文件夹',               13),  -- NetHd.isCreatFolder
    (604,    '重命名',                   13),  -- NetHd.isRename
    (701,    '发布资源信息',             14),  -- Others.AllowReleaseResourceMes
    (702,    '管理他人资源信息',         14),  -- Resource.AllowManageOthersResourceMes
    (210,    '显示其他部门',             15);  -- Display.DisplayDep

-- The administrators' role holds every permission
INSERT INTO Accounts_RolePermissions (RoleID, PermissionID)
SELECT 1, p.PermissionID FROM Accounts_Permissions p ORDER BY p.PermissionID;

-- Navigation tree. Roots have ClassParentID = ClassID; RootID is a node's root; ActionID is
-- the Action of Switch.aspx ('No' = folder); ImageType picks Left.aspx's icon.
INSERT INTO EOffice_Class (ClassID, ClassName, ClassParentID, RootID, ImageType, ActionID, OrderID) VALUES
    -- 个人办公
    (101,   '个人办公',         101,  101, 26, 'No',          1),
    (102,   '考勤登记',         101,  101, 8,  'WA',          1),
    (1,     '考勤查询',         101,  101, 21, 'WA',          2),
    (137,   '网络硬盘',         101,  101, 18, 'Personal',    3),
    (120,   '个人设置',         101,  101, 29, 'No',          4),
    (1201,  '个人资料修改',     120,  101, 30, 'Users',       1),
    (1202,  '签名图片设置',     120,  101, 15, 'Users',       2),
    (1203,  '印章密码修改',     120,  101, 22, 'Users',       3),
    (1204,  '工作监控人员设置', 120,  101, 82, 'Document',    4),
    -- 电子邮件
    (110,   '电子邮件',         110,  110, 4,  'No',          2),
    (115,   '内部邮件',         110,  110, 4,  'No',          1),
    (1151,  '我的邮箱',         115,  110, 32, 'Email',       1),
    (1152,  '邮件群组',         115,  110, 53, 'Email',       2),
    (117,   '外部邮件',         110,  110, 55, 'Email',       2),
    -- 公文管理
    (130,   '公文管理',         130,  130, 7,  'No',          3),
    (131,   '我的工作',         130,  130, 26, 'Document',    1),
    (132,   '已办工作',         130,  130, 28, 'Document',    2),
    (133,   '我的公文',         130,  130, 27, 'Document',    3),
    (134,   '新建公文',         130,  130, 25, 'Document',    4),
    (135,   '草稿箱',           130,  130, 14, 'Document',    5),
    (1302,  '我的代办',         130,  130, 24, 'Document',    6),
    (1303,  '工作监控',         130,  130, 79, 'No',          7),
    (13031, '人员监控',         1303, 130, 80, 'Document',    1),
    (13032, '流程监控',         1303, 130, 81, 'Document',    2),
    (1306,  '公文设置',         130,  130, 23, 'No',          8),
    (13061, '模板管理',         1306, 130, 23, 'Document',    1),
    (13062, '流程设置',         1306, 130, 13, 'Document',    2),
    (13063, '委托设置',         1306, 130, 46, 'Document',    3),
    (13064, '模板类别',         1306, 130, 59, 'Document',    4),
    (13065, '签名设置',         1306, 130, 15, 'Document',    5),
    (13066, '印章设置',         1306, 130, 34, 'Document',    6),
    (13067, '查看权限设置',     1306, 130, 20, 'Document',    7),
    -- 收发文管理
    (140,   '收发文管理',       140,  140, 31, 'No',          4),
    (144,   '拟稿',             140,  140, 25, 'FileFlow',    1),
    (145,   '已发拟稿',         140,  140, 35, 'FileFlow',    2),
    (142,   '拟稿收件箱',       140,  140, 32, 'FileFlow',    3),
    (143,   '已办收文',         140,  140, 28, 'FileFlow',    4),
    (146,   '收文登记',         140,  140, 31, 'FileFlow',    5),
    (147,   '已登记收文',       140,  140, 30, 'FileFlow',    6),
    (150,   '文件传阅',         140,  140, 0,  'No',          7),
    (152,   '传阅收件箱',       150,  140, 0,  'ChuanYue',    1),
    (153,   '已办传阅',         150,  140, 35, 'ChuanYue',    2),
    (160,   '文件归档',         140,  140, 33, 'No',          8),
    (162,   '归档设置',         160,  140, 34, 'GuiDang',     1),
    (163,   '文件归档',         160,  140, 33, 'GuiDang',     2),
    (164,   '归档查询',         160,  140, 47, 'GuiDang',     3),
    (165,   '文件查询',         160,  140, 64, 'GuiDang',     4),
    -- 信息发布
    (201,   '信息发布',         201,  201, 36, 'No',          5),
    (202,   '新闻公告',         201,  201, 11, 'No',          1),
    (2021,  '系统新闻',         202,  201, 11, 'News',        1),
    (2022,  '系统公告',         202,  201, 37, 'News',        2),
    (2023,  '发布信息',         202,  201, 36, 'News',        3),
    (2024,  '发布管理',         202,  201, 38, 'News',        4),
    (203,   '网上投票',         201,  201, 39, 'No',          2),
    (2031,  '投票浏览',         203,  201, 41, 'Vote',        1),
    (2032,  '发起投票',         203,  201, 39, 'Vote',        2),
    (2033,  '投票管理',         203,  201, 10, 'Vote',        3),
    -- 档案管理
    (301,   '档案管理',         301,  301, 17, 'No',          6),
    (302,   '档案查询',         301,  301, 47, 'Archives',    1),
    -- 辅助工具
    (401,   '辅助工具',         401,  401, 49, 'No',          7),
    (403,   '个人收藏',         401,  401, 51, 'Personal',    1),
    (404,   '共享收藏',         401,  401, 45, 'Personal',    2),
    (410,   '通讯录',           401,  401, 50, 'No',          3),
    (411,   '个人通讯录',       410,  401, 42, 'Personal',    1),
    (412,   '公共通讯录',       410,  401, 44, 'Personal',    2),
    (420,   '实用工具',         401,  401, 58, 'No',          4),
    (4201,  '万年历',           420,  401, 54, 'Resource',    1),
    (4202,  '世界时间',         420,  401, 63, 'Resource',    2),
    (4203,  '电话区号',         420,  401, 58, 'Resource',    3),
    (4204,  '新闻信息',         420,  401, 62, 'Resource',    4),
    (4205,  '天气预报',         420,  401, 61, 'Resource',    5),
    (4206,  '交通查询',         420,  401, 60, 'Resource',    6),
    (440,   'RSS新闻',          401,  401, 83, 'No',          5),
    (4401,  'RSS搜索',          440,  401, 72, 'RSS',         1),
    (4402,  'RSS管理',          440,  401, 73, 'RSS',         2),
    (4403,  'RSS类别设置',      440,  401, 74, 'RSS',         3),
    (4404,  'RSS阅读',          440,  401, 75, 'RSS',         4),
    (4405,  'RSS分类管理',      440,  401, 76, 'RSS',         5),
    (4406,  '添加网页',         440,  401, 77, 'RSS',         6),
    (4407,  'RSS更新',          440,  401, 78, 'RSS',         7),
    -- 资源库
    (431,   '资源库',           431,  431, 57, 'No',          8),
    (4311,  '资源类别设置',     431,  431, 59, 'Resource',    1),
    (4312,  '资源发布',         431,  431, 65, 'Resource',    2),
    (4313,  '资源查询',         431,  431, 64, 'Resource',    3),
    (4314,  '资源管理',         431,  431, 66, 'Resource',    4),
    (4315,  '资源权限设置',     431,  431, 20, 'Resource',    5),
    -- 消息管理
    (501,   '消息管理',         501,  501, 53, 'No',          9),
    (502,   '站内短信',         501,  501, 52, 'Personal',    1),
    (503,   '手机短信',         501,  501, 68, 'No',          2),
    (5031,  '短信注册',         503,  501, 70, 'Personal',    1),
    (5032,  '发送短信',         503,  501, 67, 'Personal',    2),
    (5033,  '接收短信',         503,  501, 69, 'Personal',    3),
    (5034,  '修改短信密码',     503,  501, 71, 'Personal',    4),
    (5035,  '短信管理',         503,  501, 68, 'Personal',    5),
    -- 系统管理
    (601,   '系统管理',         601,  601, 5,  'No',          10),
    (602,   '用户管理',         601,  601, 16, 'Users',       1),
    (3,     '新建用户',         601,  601, 12, 'Users',       2),
    (608,   '部门设置',         601,  601, 40, 'Departments', 3),
    (609,   '职务设置',         601,  601, 3,  'Departments', 4),
    (603,   '角色设置',         601,  601, 1,  'Users',       5),
    (604,   '用户角色管理',     601,  601, 29, 'Users',       6),
    (610,   '菜单权限设置',     601,  601, 46, 'Users',       7),
    (605,   '考勤设置',         601,  601, 22, 'WA',          8),
    (606,   '考勤统计',         601,  601, 21, 'WA',          9),
    (607,   '系统日志',         601,  601, 43, 'Users',       10),
    (613,   '登录图片设置',     601,  601, 84, 'Users',       11);

-- The administrators' role sees every node; the default role every node outside 系统管理.
INSERT INTO EOffice_RoleClass (ClassID, ClassParentID, RoleID)
SELECT c.ClassID, c.ClassParentID, 1 FROM EOffice_Class c ORDER BY c.ClassID;
INSERT INTO EOffice_RoleClass (ClassID, ClassParentID, RoleID)
SELECT c.ClassID, c.ClassParentID, 2 FROM EOffice_Class c WHERE c.RootID <> 601 ORDER BY c.ClassID;
