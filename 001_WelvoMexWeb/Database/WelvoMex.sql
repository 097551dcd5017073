-- WelvoMex database: the News table and the stored procedures that DataLayer/NewsData.cs calls.
-- The writers leave row counting on (no SET NOCOUNT ON): the business layer reads the count.

CREATE TABLE News
(
    NewsId int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    NewsTitle varchar(50) NOT NULL,
    NewsText varchar(800) NOT NULL,
    NewsRSSText varchar(800) NOT NULL,
    NewsDate datetime NOT NULL,
    NewsLink varchar(200) NULL,
    Active bit NOT NULL,
    Secured bit NOT NULL,
    NewsCategoryId int NOT NULL,
    TimeModified rowversion NOT NULL
)
GO

CREATE PROCEDURE GetAllNews
AS
    SELECT NewsId, NewsTitle, NewsText, NewsRSSText, NewsDate, NewsLink, Active, Secured, NewsCategoryId, TimeModified
    FROM News
    ORDER BY NewsDate DESC, NewsId DESC
GO

CREATE PROCEDURE GetRSSNews
AS
    SELECT NewsId, NewsTitle, NewsText, NewsRSSText, NewsDate, NewsLink, Active, Secured, NewsCategoryId, TimeModified
    FROM News
    WHERE Active = 1
    ORDER BY NewsDate DESC, NewsId DESC
GO

CREATE PROCEDURE GetPublicRSSNews
AS
    SELECT NewsId, NewsTitle, NewsText, NewsRSSText, NewsDate, NewsLink, Active, Secured, NewsCategoryId, TimeModified
    FROM News
    WHERE Active = 1 AND Secured = 0
    ORDER BY NewsDate DESC, NewsId DESC
GO

CREATE PROCEDURE GetLatestNews
AS
    SELECT TOP 1 NewsId, NewsTitle, NewsText, NewsRSSText, NewsDate, NewsLink, Active, Secured, NewsCategoryId, TimeModified
    FROM News
    WHERE Active = 1
    ORDER BY NewsDate DESC, NewsId DESC
GO

CREATE PROCEDURE GetPreviousNews
AS
    SELECT NewsId, NewsTitle, NewsText, NewsRSSText, NewsDate, NewsLink, Active, Secured, NewsCategoryId, TimeModified
    FROM News
    WHERE Active = 1
        AND NewsId <> (SELECT TOP 1 NewsId FROM News WHERE Active = 1 ORDER BY NewsDate DESC, NewsId DESC)
    ORDER BY NewsDate DESC, NewsId DESC
GO

CREATE PROCEDURE GetNewsArticle
    @newsId_in int
AS
    SELECT NewsId, NewsTitle, NewsText, NewsRSSText, NewsDate, NewsLink, Active, Secured, NewsCategoryId, TimeModified
    FROM News
    WHERE NewsId = @newsId_in
GO

CREATE PROCEDURE InsertNews
    @newsTitle_in varchar(50),
    @newsText_in varchar(800),
    @newsRSSText_in varchar(800),
    @newsDate_in datetime,
    @newsLink_in varchar(200),
    @active_in bit,
    @secured_in bit,
    @newsCategoryId_in int
AS
    INSERT INTO News (NewsTitle, NewsText, NewsRSSText, NewsDate, NewsLink, Active, Secured, NewsCategoryId)
    VALUES (@newsTitle_in, @newsText_in, @newsRSSText_in, @newsDate_in, @newsLink_in, @active_in, @secured_in, @newsCategoryId_in)
GO

CREATE PROCEDURE UpdateNews
    @newsId_in int,
    @newsTitle_in varchar(50),
    @newsText_in varchar(800),
    @newsRSSText_in varchar(800),
    @newsDate_in datetime,
    @newsLink_in varchar(200),
    @active_in bit,
    @secured_in bit,
    @newsCategoryId_in int,
    @timeModified_in timestamp
AS
    UPDATE News
    SET NewsTitle = @newsTitle_in, NewsText = @newsText_in, NewsRSSText = @newsRSSText_in, NewsDate = @newsDate_in,
        NewsLink = @newsLink_in, Active = @active_in, Secured = @secured_in, NewsCategoryId = @newsCategoryId_in
    WHERE NewsId = @newsId_in AND TimeModified = @timeModified_in
GO

CREATE PROCEDURE DeleteNews
    @newsId_in int,
    @timeModified_in timestamp
AS
    DELETE FROM News
    WHERE NewsId = @newsId_in AND TimeModified = @timeModified_in
GO
