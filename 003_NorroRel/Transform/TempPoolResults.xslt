<?xml version="1.0" encoding="utf-8"?>
<!-- Provisional standings after the pools: input ArrayOfTemporaryPoolResult (TemporaryPoolResultsRenderer). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>
  <xsl:param name="bgClass"/>
  <xsl:param name="fontSize" select="'1.00'"/>
  <xsl:param name="isTeam" select="'false'"/>
  <xsl:param name="showClubs" select="'false'"/>
  <xsl:param name="showDivs" select="'false'"/>
  <xsl:param name="showCountries" select="'false'"/>
  <xsl:param name="countryStr" select="'Country'"/>

  <xsl:template match="/ArrayOfTemporaryPoolResult">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <h1>Temporary pool results</h1>
          <table class="data">
            <tr>
              <th class="num">Place</th>
              <th><xsl:choose><xsl:when test="$isTeam='true'">Team</xsl:when><xsl:otherwise>Name</xsl:otherwise></xsl:choose></th>
              <xsl:if test="$showClubs='true'"><th>Club</th></xsl:if>
              <xsl:if test="$showDivs='true'"><th>Division</th></xsl:if>
              <xsl:if test="$showCountries='true'"><th><xsl:choose><xsl:when test="$countryStr='CountryRegion'">Country/Region</xsl:when><xsl:otherwise>Country</xsl:otherwise></xsl:choose></th></xsl:if>
              <th class="num">V</th><th class="num">M</th><th class="num">V/M</th><th class="num">TS</th><th class="num">TR</th><th class="num">Ind</th><th>Status</th>
            </tr>
            <xsl:for-each select="TemporaryPoolResult">
              <tr>
                <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">alt</xsl:attribute></xsl:if>
                <td class="num"><xsl:value-of select="Place"/></td>
                <td><xsl:value-of select="Name"/></td>
                <xsl:if test="$showClubs='true'"><td><xsl:value-of select="PrimaryClubAbbr"/></td></xsl:if>
                <xsl:if test="$showDivs='true'"><td><xsl:value-of select="DivisionAbbr"/></td></xsl:if>
                <xsl:if test="$showCountries='true'"><td><xsl:value-of select="CountryAbbr"/></td></xsl:if>
                <td class="num"><xsl:value-of select="Victories"/></td>
                <td class="num"><xsl:value-of select="BoutsFenced"/></td>
                <td class="num"><xsl:value-of select="format-number(WinPercentage, '0.000')"/></td>
                <td class="num"><xsl:value-of select="TouchesScored"/></td>
                <td class="num"><xsl:value-of select="TouchesReceived"/></td>
                <td class="num"><xsl:value-of select="Indicator"/></td>
                <td><xsl:value-of select="Prediction"/><xsl:if test="WDXReason != ''"><xsl:text> </xsl:text><xsl:value-of select="WDXReason"/></xsl:if></td>
              </tr>
            </xsl:for-each>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
