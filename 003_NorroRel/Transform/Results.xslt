<?xml version="1.0" encoding="utf-8"?>
<!-- Standings: input ArrayOfResult (FinalResultsRenderer with isFinal true, ResultsSoFarRenderer with false). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>
  <xsl:param name="bgClass"/>
  <xsl:param name="fontSize" select="'1.00'"/>
  <xsl:param name="isTeam" select="'false'"/>
  <xsl:param name="isQual" select="'false'"/>
  <xsl:param name="isFinal" select="'false'"/>
  <xsl:param name="showClubs" select="'false'"/>
  <xsl:param name="showDivs" select="'false'"/>
  <xsl:param name="showCountries" select="'false'"/>
  <xsl:param name="countryStr" select="'Country'"/>

  <xsl:template match="/ArrayOfResult">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <h1><xsl:choose><xsl:when test="$isFinal='true'">Final results</xsl:when><xsl:otherwise>Results so far</xsl:otherwise></xsl:choose></h1>
          <table class="data">
            <tr>
              <th class="num">Place</th>
              <th><xsl:choose><xsl:when test="$isTeam='true'">Team</xsl:when><xsl:otherwise>Name</xsl:otherwise></xsl:choose></th>
              <xsl:if test="$showClubs='true'"><th>Club</th></xsl:if>
              <xsl:if test="$showDivs='true'"><th>Division</th></xsl:if>
              <xsl:if test="$showCountries='true'"><th><xsl:choose><xsl:when test="$countryStr='CountryRegion'">Country/Region</xsl:when><xsl:otherwise>Country</xsl:otherwise></xsl:choose></th></xsl:if>
              <xsl:if test="$isFinal='true' and $isTeam='false'"><th class="num">Earned</th></xsl:if>
              <xsl:if test="$isQual='true'"><th>Qualified for</th></xsl:if>
            </tr>
            <xsl:for-each select="Result">
              <tr>
                <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">alt</xsl:attribute></xsl:if>
                <td class="num"><xsl:value-of select="FinalPlace"/></td>
                <td><xsl:value-of select="Name"/><xsl:if test="IsExcluded='true'"> (excluded)</xsl:if><xsl:if test="IsNoShow='true'"> (absent)</xsl:if></td>
                <xsl:if test="$showClubs='true'"><td><xsl:value-of select="PrimaryClubAbbr"/><xsl:if test="SecondaryClubAbbr != ''"> / <xsl:value-of select="SecondaryClubAbbr"/></xsl:if></td></xsl:if>
                <xsl:if test="$showDivs='true'"><td><xsl:value-of select="DivisionAbbr"/></td></xsl:if>
                <xsl:if test="$showCountries='true'"><td><xsl:value-of select="CountryAbbr"/></td></xsl:if>
                <xsl:if test="$isFinal='true' and $isTeam='false'"><td class="num"><xsl:value-of select="EarnedRating"/></td></xsl:if>
                <xsl:if test="$isQual='true'"><td><xsl:value-of select="QualifiedFor"/></td></xsl:if>
              </tr>
            </xsl:for-each>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
