-- B2Bsite: the schema and seed rows, in SQL Server's dialect.

CREATE TABLE PType (
	category_ID int IDENTITY(1,1) PRIMARY KEY,
	parentId int NOT NULL DEFAULT 0,
	category_name nvarchar(50) NOT NULL
);

CREATE TABLE Users (
	UserId int IDENTITY(1,1) PRIMARY KEY,
	UserName nvarchar(50) NOT NULL UNIQUE,
	UserPassword nvarchar(50) NOT NULL,
	VMoney float NOT NULL DEFAULT 0
);

-- ProductState: 0 on sale, 1 in the warehouse. ProductStore is the seller, as UserName is.
CREATE TABLE Products (
	ProductId int IDENTITY(1,1) PRIMARY KEY,
	ProductName nvarchar(100),
	ProductPrice float,
	ProductType int,
	ProductQuantity int,
	ProductAddress nvarchar(100),
	ProductPost float,
	ProductFax float,
	ProductBegin datetime,
	ProductDetail ntext,
	ProductState int,
	ProductStart datetime,
	ProductLeft int,
	ProductInvoice int,
	ProductRepair int,
	ProductPayment int,
	UserName nvarchar(50),
	ProductPicture image,
	ProductStore AS (UserName)
);

CREATE TABLE Orders (
	OrderId int IDENTITY(1,1) PRIMARY KEY,
	Store nvarchar(100),
	SalesId nvarchar(50),
	BuyerId nvarchar(50),
	ProductId int,
	Quantity int,
	PostType nvarchar(10),
	PostPrice float,
	ConsigneeName nvarchar(50),
	MobilePhone nvarchar(20),
	Telephone nvarchar(20),
	ConsigneeAdress nvarchar(200),
	ConsigneePost nvarchar(10),
	ProductPrice float,
	ProductTotal float,
	Payment float,
	OrderTime datetime DEFAULT getdate()
);

CREATE TABLE DianPuDetail (
	DianPuId int IDENTITY(1,1) PRIMARY KEY,
	DianPuName nvarchar(50),
	DianPuUser nvarchar(50),
	DianPuClass int,
	DianPuItem nvarchar(100),
	DianPuJieshao ntext,
	DianPuGongGao ntext,
	DianPuLogo image,
	DianPuTime datetime DEFAULT getdate()
);

-- islook: N'否' unread, N'是' read.
CREATE TABLE tells (
	id int IDENTITY(1,1) PRIMARY KEY,
	sender nvarchar(50),
	incepter nvarchar(50),
	topic nvarchar(100),
	content ntext,
	islook nvarchar(2) DEFAULT N'否'
);

INSERT INTO Users(UserName,UserPassword,VMoney) VALUES(N'zhangsan',N'123456',1000);
INSERT INTO Users(UserName,UserPassword,VMoney) VALUES(N'lisi',N'123456',1000);
INSERT INTO Users(UserName,UserPassword,VMoney) VALUES(N'wangwu',N'123456',50);
INSERT INTO Users(UserName,UserPassword,VMoney) VALUES(N'zhaoliu',N'123456',1000);

INSERT INTO PType(parentId,category_name) VALUES(0,N'数码产品');
INSERT INTO PType(parentId,category_name) VALUES(0,N'服装鞋帽');
INSERT INTO PType(parentId,category_name) VALUES(0,N'图书音像');
INSERT INTO PType(parentId,category_name) VALUES(1,N'手机');
INSERT INTO PType(parentId,category_name) VALUES(1,N'电脑');
INSERT INTO PType(parentId,category_name) VALUES(1,N'相机');
INSERT INTO PType(parentId,category_name) VALUES(1,N'耳机');
INSERT INTO PType(parentId,category_name) VALUES(1,N'平板');
INSERT INTO PType(parentId,category_name) VALUES(1,N'手表');
INSERT INTO PType(parentId,category_name) VALUES(1,N'音箱');
INSERT INTO PType(parentId,category_name) VALUES(2,N'男装');
INSERT INTO PType(parentId,category_name) VALUES(2,N'女装');
INSERT INTO PType(parentId,category_name) VALUES(3,N'小说');
INSERT INTO PType(parentId,category_name) VALUES(4,N'智能手机');
INSERT INTO PType(parentId,category_name) VALUES(4,N'老人手机');
INSERT INTO PType(parentId,category_name) VALUES(5,N'笔记本');
