<?xml version="1.0" encoding="utf-8"?>
<!-- Live results: one event's page, from the event file that LiveResultDataSerializer writes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes" />
  <xsl:param name="createTime" />
  <xsl:param name="langCode" />
  <xsl:param name="langFile" />
  <xsl:param name="navButtons" />
  <xsl:param name="logoFile" />

  <xsl:template match="/LiveResultsEvent">
    <html lang="{$langCode}">
      <head>
        <meta charset="utf-8" />
        <title><xsl:value-of select="Event/@Name" /></title>
        <link rel="stylesheet" href="FTStyles.min.css" />
      </head>
      <body>
        <xsl:if test="$logoFile"><img class="logo" src="{$logoFile}" alt="" /></xsl:if>
        <xsl:if test="$navButtons = 'true'"><p class="nav"><a href="index.htm">&#8592; <xsl:value-of select="Tournament/@Name" /></a></p></xsl:if>
        <h1><xsl:value-of select="Event/@Name" /></h1>
        <p class="where"><xsl:value-of select="Event/@DateAndTime" />&#160;&#160;<xsl:value-of select="Event/@Status" /></p>

        <xsl:if test="FinalResults">
          <h2>Final results</h2>
          <table>
            <tr><th>Place</th><xsl:call-template name="head" /></tr>
            <xsl:for-each select="FinalResults/Result">
              <tr><td><xsl:value-of select="@Place" /></td><xsl:call-template name="fencer" /></tr>
            </xsl:for-each>
          </table>
        </xsl:if>

        <xsl:for-each select="PoolRound">
          <h2>Pools, round <xsl:value-of select="@Number" /></h2>
          <xsl:for-each select="Pool">
            <h3>Pool <xsl:value-of select="@Number" />
              <xsl:if test="@Strip != ''">, strip <xsl:value-of select="@Strip" /></xsl:if>
              <xsl:if test="@Time">, <xsl:value-of select="@Time" /></xsl:if>
            </h3>
            <table>
              <tr><xsl:call-template name="head" /></tr>
              <xsl:for-each select="Fencer"><tr><xsl:call-template name="fencer" /></tr></xsl:for-each>
            </table>
          </xsl:for-each>
        </xsl:for-each>

        <h2>Check-in</h2>
        <table>
          <tr><xsl:call-template name="head" /><th>Status</th></tr>
          <xsl:for-each select="CheckIn/Fencer">
            <tr><xsl:call-template name="fencer" /><td><xsl:value-of select="@Status" /></td></tr>
          </xsl:for-each>
        </table>
        <p class="footer">ValneTix <xsl:value-of select="Tournament/@FTVersion" /> - <xsl:value-of select="$createTime" /></p>
      </body>
    </html>
  </xsl:template>

  <xsl:template name="head">
    <th>Name</th>
    <xsl:if test="/LiveResultsEvent/Event/@ShowClubs = 'true'"><th>Club</th></xsl:if>
    <xsl:if test="/LiveResultsEvent/Event/@ShowDivisions = 'true'"><th>Division</th></xsl:if>
    <xsl:if test="/LiveResultsEvent/Event/@ShowCountries = 'true'"><th>Country</th></xsl:if>
  </xsl:template>

  <xsl:template name="fencer">
    <td><xsl:value-of select="@Name" /></td>
    <xsl:if test="/LiveResultsEvent/Event/@ShowClubs = 'true'"><td><xsl:value-of select="@Club" /></td></xsl:if>
    <xsl:if test="/LiveResultsEvent/Event/@ShowDivisions = 'true'"><td><xsl:value-of select="@Division" /></td></xsl:if>
    <xsl:if test="/LiveResultsEvent/Event/@ShowCountries = 'true'"><td><xsl:value-of select="@Country" /></td></xsl:if>
  </xsl:template>
</xsl:stylesheet>
