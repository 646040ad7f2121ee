-- Schema of App_Data/EvreTix.db, which the program makes from this file on first use.
CREATE TABLE Admin (
    AdminID INTEGER PRIMARY KEY AUTOINCREMENT,
    AdminName TEXT, AdminPassword TEXT, UserName TEXT, AdminTrueName TEXT,
    AdminType INTEGER DEFAULT 0, NodeRole INTEGER DEFAULT 0, DefaultStart INTEGER DEFAULT 0,
    LoginTimes INTEGER DEFAULT 0, AddUserID INTEGER DEFAULT 0,
    ManageNode TEXT, RoleList TEXT, LastLoginIP TEXT, RandNumber TEXT, Theme TEXT,
    EnableMultiLogin BIT DEFAULT 0, EnableModifyPassword BIT DEFAULT 1, IsLock BIT DEFAULT 0,
    LastLoginTime DATETIME, LastLogoutTime DATETIME, LastModifyPasswordTime DATETIME
);
CREATE TABLE Node (
    NodeID INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentID INTEGER DEFAULT 0, Depth INTEGER DEFAULT 0, NodeBySite INTEGER DEFAULT 0, NodeType INTEGER DEFAULT 0,
    NodeName TEXT, NodeDir TEXT, Tips TEXT, NodeUrl TEXT, NodeListUrl TEXT, NodePic TEXT, Description TEXT,
    Meta_Keywords TEXT, Meta_Description TEXT, ListTemplateFile TEXT, IndexTemplate TEXT, LastinfoTemplate TEXT,
    HotinfoTemplate TEXT, ProposeTemplate TEXT, ContentModel TEXT, Custom TEXT, OpenTypeTrue TEXT,
    ItemOpenTypeTrue TEXT, AuditNodeList TEXT, SiteConfige TEXT,
    AddTime DATETIME DEFAULT (datetime('now', 'localtime'))
);
CREATE TABLE [User] (UserID INTEGER PRIMARY KEY AUTOINCREMENT, UserName TEXT);
CREATE TABLE Model (ModelID INTEGER PRIMARY KEY AUTOINCREMENT, ModelName TEXT);
-- The super admin: password admin888, stored as its MD5.
INSERT INTO Admin (AdminName, AdminPassword, UserName, AdminTrueName, AdminType, ManageNode, RoleList, EnableMultiLogin,
                   LastLoginTime, LastLogoutTime, LastModifyPasswordTime)
VALUES ('admin', '7fef6171469e80d32c0559f88b377245', 'admin', 'admin', 1, '0', '1', 0,
        datetime('now', 'localtime'), datetime('now', 'localtime'), datetime('now', 'localtime'));
