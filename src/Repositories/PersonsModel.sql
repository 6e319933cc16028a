CREATE TABLE "Persons" (
    "Id" serial PRIMARY KEY,
    "FirstName" text NOT NULL,
    "LastName" text NOT NULL
);
