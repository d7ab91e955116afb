SELECT TOP 1 a.Symbol
FROM ModelDanychContainer.Asortymenty a
INNER JOIN ModelDanychContainer.JednostkiMiarAsortymentow j ON j.Asortyment_Id = a.Id
INNER JOIN ModelDanychContainer.KodyKreskowe k ON k.JednostkaMiaryAsortymentu_Id = j.Id
WHERE k.Kod = N'{0}'
