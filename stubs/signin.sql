-- Stands in for the sign-in service's data: live block DEMO signs in user ADMIN, who holds every right on UID02120A.
INSERT INTO ZZLIVE VALUES ('DEMO', 'ADMIN', 'en');
INSERT INTO ZZDOCS_RIGHT VALUES ('UID02120A', 'ADMIN', 'ACCESS'), ('UID02120A', 'ADMIN', 'ADDNEW'),
	('UID02120A', 'ADMIN', 'UPDATE'), ('UID02120A', 'ADMIN', 'DELETE'), ('UID02120A', 'ADMIN', 'SECURITY_CODE');
