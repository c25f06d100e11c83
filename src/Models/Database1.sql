CREATE TABLE IF NOT EXISTS "Users" ("Id" serial PRIMARY KEY, "Name" text, "Email" text, "Password" text, "Address" text, "Country" text, "Gender" text, "type" text);
CREATE TABLE IF NOT EXISTS "movies" ("Id" serial PRIMARY KEY, "Name" text, "Rating" int NOT NULL);
CREATE TABLE IF NOT EXISTS "Comments" ("Id" serial PRIMARY KEY, "userId" text, "movieId" text, "Comment1" text);
