-- 用户中心 (MySQL/MariaDB): the table that DAL.Members reads
CREATE TABLE IF NOT EXISTS pre_ucenter_members (
  uid INT NOT NULL AUTO_INCREMENT,
  username VARCHAR(50) NOT NULL DEFAULT '',
  password VARCHAR(64) NOT NULL DEFAULT '',
  email VARCHAR(100) NOT NULL DEFAULT '',
  myid VARCHAR(30) NOT NULL DEFAULT '',
  myidkey VARCHAR(16) NOT NULL DEFAULT '',
  regip VARCHAR(15) NOT NULL DEFAULT '',
  regdate INT NOT NULL DEFAULT 0,
  lastloginip INT NOT NULL DEFAULT 0,
  lastlogintime INT NOT NULL DEFAULT 0,
  salt VARCHAR(16) NOT NULL DEFAULT '',
  secques VARCHAR(8) NOT NULL DEFAULT '',
  PRIMARY KEY (uid),
  UNIQUE KEY username (username)
) DEFAULT CHARSET=utf8mb4;
