-- Seed of a template database: one template project, the root of its basic-info tree and the version row
INSERT INTO TX_TemplateFile (Guid, ParentId, Name, Comment, FileTypeId, OrderId, AreaId, ModuleId, IsLeaf, IsDeleted, CreateDate, ModifyDate) VALUES ('00000000-0000-0000-0000-000000000001', '', '标准工程', '', 0, 0, 0, 0, 0, 0, '2024-01-01 00:00:00', '2024-01-01 00:00:00');
INSERT INTO TX_BasicInfo (Guid, ParentId, RootGuid, Name, Content, BasicInfoType, OrderId, IsRoot, IsDeleted, CreateDate, ModifyDate) VALUES ('00000000-0000-0000-0000-000000000002', '', '', '工程信息', '', 0, 0, 1, 0, '2024-01-01 00:00:00', '2024-01-01 00:00:00');
INSERT INTO TX_VER (DEV_VER, VER) VALUES ('1.0', '1.0');
