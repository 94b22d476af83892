<?xml version="1.0" encoding="utf-8"?>
<!-- Live results: the tournament's index page, from the index.xml that LiveResultDataSerializer writes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes" />
  <xsl:param name="createTime" />
  <xsl:param name="langCode" />
  <xsl:param name="langFile" />
  <xsl:param name="navButtons" />
  <xsl:param name="logoFile" />

  <xsl:template match="/LiveResultsIndex">
    <html lang="{$langCode}">
      <head>
        <meta charset="utf-8" />
        <title><xsl:value-of select="Tournament/@Name" /></title>
        <link rel="stylesheet" href="FTStyles.min.css" />
      </head>
      <body>
        <xsl:if test="$logoFile"><img class="logo" src="{$logoFile}" alt="" /></xsl:if>
        <h1><xsl:value-of select="Tournament/@Name" /></h1>
        <p class="where"><xsl:value-of select="Tournament/@Location" />&#160;&#160;<xsl:value-of select="Tournament/@Dates" /></p>
        <table class="events">
          <tr><th>Event</th><th>Date</th><th>Status</th><th>Updated</th></tr>
          <xsl:for-each select="Event">
            <tr>
              <td><a href="{@Page}"><xsl:value-of select="@Name" /></a></td>
              <td><xsl:value-of select="@DateAndTime" /></td>
              <td><xsl:value-of select="@Status" /></td>
              <td><xsl:value-of select="@LastPublished" /></td>
            </tr>
          </xsl:for-each>
        </table>
        <p class="footer">ValneTix <xsl:value-of select="Tournament/@FTVersion" /> - <xsl:value-of select="$createTime" /></p>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
