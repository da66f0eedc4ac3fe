-- NDV's SQLite schema and sample data; ndv.sh creates NDV.sqlite from it when that file is missing.
CREATE TABLE User_Info (User_ID INTEGER PRIMARY KEY AUTOINCREMENT, User_Name NVARCHAR, Email NVARCHAR, Password NVARCHAR, Gender NVARCHAR, Location NVARCHAR, CNIC_No NVARCHAR, Phone_No NVARCHAR, DOB NVARCHAR, Job NVARCHAR, Qualification NVARCHAR);
CREATE TABLE Problem_Post (Id INTEGER PRIMARY KEY AUTOINCREMENT, User_ID INT NOT NULL, Problem NVARCHAR);
CREATE TABLE UserMessage (Id INTEGER PRIMARY KEY AUTOINCREMENT, Username NVARCHAR, Email NVARCHAR, PhoneNo NVARCHAR, Message NVARCHAR);
CREATE TABLE District (District_ID INTEGER PRIMARY KEY AUTOINCREMENT, District_Name NVARCHAR, Occupied_Area NVARCHAR, Province_ID INT);
CREATE TABLE Tehsil (Tehsil_ID INTEGER PRIMARY KEY AUTOINCREMENT, Tehsil_Name NVARCHAR, District_ID INT, Occupied_Area REAL);
CREATE TABLE Town (Town_ID INTEGER PRIMARY KEY AUTOINCREMENT, Town_Name NVARCHAR, Area_Occupied REAL, Tehsil_ID INT);
CREATE TABLE Union_Council (UC_ID INTEGER PRIMARY KEY AUTOINCREMENT, UC_Name NVARCHAR, Area_Occupied REAL, Town_ID INT);
CREATE TABLE Scenerio (Scenerio_ID INTEGER PRIMARY KEY AUTOINCREMENT, Location_ID INT, Age NVARCHAR, Gender NVARCHAR, Year INT, Attribute_ID INT);
CREATE TABLE Multi_Value (ID INTEGER PRIMARY KEY AUTOINCREMENT, Scenerio_ID INT, M_Attr_Name NVARCHAR, M_Attr_Value INT);
CREATE TABLE Province (Province_ID INTEGER PRIMARY KEY AUTOINCREMENT, Province_Name NVARCHAR, Occupied_Area NVARCHAR, No_of_Districts INT);

INSERT INTO Province (Province_ID, Province_Name) VALUES (1, 'Punjab'), (2, 'Sindh'), (3, 'Khyber Pakhtunkhwa'), (4, 'Balochistan');
INSERT INTO District (District_ID, District_Name, Province_ID) VALUES (1, 'Lahore', 1), (2, 'Rawalpindi', 1), (3, 'Karachi', 2), (4, 'Hyderabad', 2), (5, 'Peshawar', 3), (6, 'Quetta', 4);
INSERT INTO Tehsil (Tehsil_ID, Tehsil_Name, District_ID) VALUES (1, 'Lahore City', 1), (2, 'Lahore Cantonment', 1), (3, 'Rawalpindi', 2), (4, 'Murree', 2);
INSERT INTO Town (Town_ID, Town_Name, Tehsil_ID) VALUES (1, 'Ravi Town', 1), (2, 'Gulberg Town', 1), (3, 'Data Gunj Bakhsh Town', 1), (4, 'Cantonment Town', 2);
INSERT INTO Union_Council (UC_ID, UC_Name, Town_ID) VALUES (1, 'Shahdara', 1), (2, 'Badami Bagh', 1), (3, 'Gulberg', 2), (4, 'Model Town', 2);
INSERT INTO Scenerio (Scenerio_ID, Attribute_ID, Year) VALUES (1, 1, 2007), (2, 1, 2008), (3, 1, 2009), (4, 2, 2007), (5, 2, 2008), (6, 2, 2009);
INSERT INTO Multi_Value (Scenerio_ID, M_Attr_Name, M_Attr_Value) VALUES
  (1, 'Male literacy %', 69), (1, 'Female literacy %', 44), (2, 'Male literacy %', 70), (2, 'Female literacy %', 46),
  (3, 'Male literacy %', 71), (3, 'Female literacy %', 48), (4, 'Urban', 35), (4, 'Rural', 65),
  (5, 'Urban', 36), (5, 'Rural', 64), (6, 'Urban', 37), (6, 'Rural', 63);
