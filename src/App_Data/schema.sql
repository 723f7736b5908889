CREATE TABLE [users] (
    [login] nvarchar(50) PRIMARY KEY,
    [hash] nvarchar(32),
    [role] nvarchar(10)
);
CREATE TABLE [povoleni] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [jmeno] nvarchar(50),
    [prijmeni] nvarchar(50),
    [znacka] nvarchar(50),
    [model] nvarchar(50),
    [barva] nvarchar(50),
    [spz] nvarchar(20),
    [komentar] nvarchar(500),
    [od] datetime,
    [do] datetime,
    [povolil] nvarchar(50)
);
INSERT INTO [users] ([login], [hash], [role]) VALUES ('admin', '3EB3CC13EA740EF28FE214578AAB63CD', '1');
