<?xml version="1.0" encoding="utf-8"?>
<!-- Turns a GetListItems answer into Rows/row/DocId, one row for each z:row of the list. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:z="#RowsetSchema" exclude-result-prefixes="z">
  <xsl:output method="xml" omit-xml-declaration="yes" />
  <xsl:template match="/">
    <Rows>
      <xsl:for-each select="//z:row">
        <row>
          <DocId><xsl:value-of select="@ows_ID" /></DocId>
        </row>
      </xsl:for-each>
    </Rows>
  </xsl:template>
</xsl:stylesheet>
