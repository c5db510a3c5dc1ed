{{~ ## Commands on the standard input of Boeing's STAS/LAND program; model is the scap name (e.g. STAS_ABC123). They name the input (.inp), listing (.OUT), table (.TBL, upper-cased) and error (.ERR) files, then run and end. ## ~}}
INPUT {{ model }}.inp
OUTPUT {{ model }}.OUT
TABLE {{ model | string.upcase }}.TBL
ERROR {{ model }}.ERR
RUN
END
