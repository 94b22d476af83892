<?xml version="1.0" encoding="utf-8"?>
<!-- Who fences in which pool, where and when: input ArrayOfPool (PoolSummaryRenderer). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>
  <xsl:param name="bgClass"/>
  <xsl:param name="fontSize" select="'1.00'"/>
  <xsl:param name="screenWidth" select="800"/>
  <xsl:param name="showStrips" select="'false'"/>
  <xsl:param name="showRefs" select="'false'"/>
  <xsl:param name="showClubs" select="'false'"/>
  <xsl:param name="showCountries" select="'false'"/>
  <xsl:param name="showDivs" select="'false'"/>
  <xsl:param name="showRatings" select="'false'"/>
  <xsl:param name="showTimes" select="'false'"/>
  <xsl:param name="countryStr" select="'Country'"/>
  <xsl:param name="specificPoolNum" select="0"/>

  <xsl:template match="/ArrayOfPool">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <h1>Pool assignments</h1>
          <table class="data" style="width: {$screenWidth}px;">
            <tr>
              <th class="num">Pool</th>
              <xsl:if test="$showStrips='true'"><th class="num">Strip</th></xsl:if>
              <xsl:if test="$showTimes='true'"><th class="num">Time</th></xsl:if>
              <xsl:if test="$showRefs='true'"><th>Referees</th></xsl:if>
              <th>Competitors</th>
            </tr>
            <xsl:for-each select="Pool[$specificPoolNum = 0 or PoolNum = $specificPoolNum]">
              <tr>
                <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">alt</xsl:attribute></xsl:if>
                <td class="num"><xsl:value-of select="PoolNum"/></td>
                <xsl:if test="$showStrips='true'"><td class="num"><xsl:value-of select="StripNum"/></td></xsl:if>
                <xsl:if test="$showTimes='true'"><td class="num"><xsl:value-of select="PoolTime"/></td></xsl:if>
                <xsl:if test="$showRefs='true'"><td><xsl:for-each select="Referees/Referee"><xsl:if test="position() &gt; 1">, </xsl:if><xsl:value-of select="Name"/></xsl:for-each></td></xsl:if>
                <td>
                  <xsl:for-each select="Competitors/PoolCompetitor">
                    <xsl:if test="position() &gt; 1">; </xsl:if>
                    <xsl:value-of select="Name"/>
                    <xsl:if test="$showClubs='true' and ClubAbbr != ''"> (<xsl:value-of select="ClubAbbr"/>)</xsl:if>
                    <xsl:if test="$showDivs='true' and DivAbbr != ''"> (<xsl:value-of select="DivAbbr"/>)</xsl:if>
                    <xsl:if test="$showCountries='true' and CountryAbbr != ''"> (<xsl:value-of select="CountryAbbr"/>)</xsl:if>
                    <xsl:if test="$showRatings='true' and Rating != ''"><xsl:text> </xsl:text><xsl:value-of select="Rating"/></xsl:if>
                  </xsl:for-each>
                </td>
              </tr>
            </xsl:for-each>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
