CREATE TABLE ComboData (ItemData TEXT, SelectDate TEXT, SelectCount INTEGER)
