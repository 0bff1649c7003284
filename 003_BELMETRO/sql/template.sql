-- Seed of a template database: one template project with its basic-info root
INSERT INTO TX_TemplateFile (Guid, ParentId, Name, Comment, FileTypeId, OrderId, AreaId, ModuleId, IsLeaf, IsDeleted, CreateDate, ModifyDate) VALUES ('00000000-0000-0000-0000-000000000001', '', '标准工程', '', 0, 0, 0, 0, 0, 0, '2024-01-01', '2024-01-01');
INSERT INTO TX_BasicInfo (Guid, ParentId, RootGuid, Name, Content, BasicInfoType, OrderId, IsRoot, IsDeleted, CreateDate, ModifyDate) VALUES ('00000000-0000-0000-0000-000000000002', '', '', '工程信息', '', 0, 0, 1, 0, '2024-01-01', '2024-01-01');
INSERT INTO TX_VER (DEV_VER, VER) VALUES ('1.0', '1.0');
