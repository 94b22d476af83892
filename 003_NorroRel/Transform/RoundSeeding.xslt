<?xml version="1.0" encoding="utf-8"?>
<!-- Seeding of a round: input ArrayOfSeeding (RoundSeedingRenderer, initial and round seeding). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>
  <xsl:param name="bgClass"/>
  <xsl:param name="fontSize" select="'1.00'"/>
  <xsl:param name="isTeam" select="'false'"/>
  <xsl:param name="rankType"/>
  <xsl:param name="bIsInitialSeed" select="'false'"/>
  <xsl:param name="hasPoolResults" select="'false'"/>
  <xsl:param name="showClubs" select="'false'"/>
  <xsl:param name="showDivs" select="'false'"/>
  <xsl:param name="showCountries" select="'false'"/>
  <xsl:param name="countryStr" select="'Country'"/>

  <xsl:template match="/ArrayOfSeeding">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <h1><xsl:choose><xsl:when test="$bIsInitialSeed='true'">Initial seeding</xsl:when><xsl:otherwise>Seeding</xsl:otherwise></xsl:choose></h1>
          <table class="data">
            <tr>
              <th class="num">Seed</th>
              <th><xsl:choose><xsl:when test="$isTeam='true'">Team</xsl:when><xsl:otherwise>Name</xsl:otherwise></xsl:choose></th>
              <xsl:if test="$bIsInitialSeed='true' and $rankType != ''"><th class="num"><xsl:choose><xsl:when test="$rankType='rating'">Rating</xsl:when><xsl:when test="$rankType='points'">Points</xsl:when><xsl:otherwise>Rank</xsl:otherwise></xsl:choose></th></xsl:if>
              <xsl:if test="$showClubs='true'"><th>Club</th></xsl:if>
              <xsl:if test="$showDivs='true'"><th>Division</th></xsl:if>
              <xsl:if test="$showCountries='true'"><th><xsl:choose><xsl:when test="$countryStr='CountryRegion'">Country/Region</xsl:when><xsl:otherwise>Country</xsl:otherwise></xsl:choose></th></xsl:if>
              <xsl:if test="$hasPoolResults='true'"><th class="num">V</th><th class="num">V/M</th><th class="num">TS</th><th class="num">TR</th><th class="num">Ind</th></xsl:if>
              <th>Status</th>
            </tr>
            <xsl:for-each select="Seeding">
              <tr>
                <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">alt</xsl:attribute></xsl:if>
                <td class="num"><xsl:value-of select="Seed"/></td>
                <td><xsl:value-of select="Name"/></td>
                <xsl:if test="$bIsInitialSeed='true' and $rankType != ''"><td class="num"><xsl:value-of select="Rank"/></td></xsl:if>
                <xsl:if test="$showClubs='true'"><td><xsl:value-of select="PrimaryClubAbbr"/><xsl:if test="SecondaryClubAbbr != ''"> / <xsl:value-of select="SecondaryClubAbbr"/></xsl:if></td></xsl:if>
                <xsl:if test="$showDivs='true'"><td><xsl:value-of select="DivisionAbbr"/></td></xsl:if>
                <xsl:if test="$showCountries='true'"><td><xsl:value-of select="CountryAbbr"/></td></xsl:if>
                <xsl:if test="$hasPoolResults='true'">
                  <td class="num"><xsl:value-of select="PoolVictories"/></td>
                  <td class="num"><xsl:value-of select="format-number(PoolWinPercentage, '0.000')"/></td>
                  <td class="num"><xsl:value-of select="PoolTouchesScored"/></td>
                  <td class="num"><xsl:value-of select="PoolTouchesReceived"/></td>
                  <td class="num"><xsl:value-of select="PoolIndicator"/></td>
                </xsl:if>
                <td><xsl:value-of select="Status"/></td>
              </tr>
            </xsl:for-each>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
