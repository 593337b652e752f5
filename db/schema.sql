-- Tables of the deal site and the reference data the new-deal page needs to open.
-- Loading this again keeps the deals and delivery instructions already saved.
CREATE TABLE IF NOT EXISTS counterparties (
    cpid integer PRIMARY KEY,
    name text NOT NULL
);
CREATE TABLE IF NOT EXISTS accounts (
    accountid integer PRIMARY KEY,
    cpid integer NOT NULL REFERENCES counterparties,
    accountnumber text NOT NULL,
    ref text NOT NULL,
    bank text NOT NULL
);
CREATE TABLE IF NOT EXISTS paymentmethods (
    pmid integer PRIMARY KEY,
    pmname text NOT NULL
);
CREATE TABLE IF NOT EXISTS currencies (
    currency text PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS deals (
    dealid integer PRIMARY KEY,
    cpid integer NOT NULL REFERENCES counterparties,
    buyccy text NOT NULL,
    buyamount numeric(18, 2) NOT NULL,
    sellccy text NOT NULL,
    sellamount numeric(18, 2) NOT NULL,
    saved timestamp NOT NULL DEFAULT now()
);
CREATE TABLE IF NOT EXISTS deliveryinstructions (
    diid serial PRIMARY KEY,
    dealid integer NOT NULL REFERENCES deals,
    accountid integer NOT NULL,
    account text NOT NULL,
    ref text NOT NULL,
    bank text NOT NULL,
    method text NOT NULL,
    buysell boolean NOT NULL,
    ccy text NOT NULL
);

INSERT INTO counterparties VALUES
    (1, 'Northwind Traders'), (2, 'Contoso Bank'), (3, 'Fabrikam Metals')
    ON CONFLICT DO NOTHING;
INSERT INTO accounts VALUES
    (1, 1, '40-11-22 1234567', 'NWT-001', 'Barclays'),
    (2, 2, '20-33-44 7654321', 'CON-001', 'HSBC'),
    (3, 3, '60-55-66 1122334', 'FAB-001', 'Lloyds')
    ON CONFLICT DO NOTHING;
INSERT INTO paymentmethods VALUES (1, 'SWIFT'), (2, 'CHAPS'), (3, 'BACS') ON CONFLICT DO NOTHING;
INSERT INTO currencies VALUES ('EUR'), ('GBP'), ('JPY'), ('USD') ON CONFLICT DO NOTHING;
