<?xml version="1.0" encoding="utf-8"?>
<!-- Entrants grouped by country: input ArrayOfFencer sorted by country, then name (FencersByCountryRenderer). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>
  <xsl:param name="bgClass"/>
  <xsl:param name="fontSize" select="'1.00'"/>
  <xsl:param name="rankType"/>
  <xsl:param name="showClubs" select="'false'"/>
  <xsl:param name="showDivs" select="'false'"/>
  <xsl:param name="showCountries" select="'false'"/>
  <xsl:param name="countryStr" select="'Country'"/>

  <xsl:template match="/ArrayOfFencer">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <h1>Fencers by <xsl:choose><xsl:when test="$countryStr='CountryRegion'">country/region</xsl:when><xsl:otherwise>country</xsl:otherwise></xsl:choose> (<xsl:value-of select="count(Fencer)"/>)</h1>
          <xsl:for-each select="Fencer[position() = 1 or string(CountryAbbr) != string(preceding-sibling::Fencer[1]/CountryAbbr)]">
            <xsl:variable name="country" select="string(CountryAbbr)"/>
            <xsl:variable name="members" select="../Fencer[string(CountryAbbr) = $country]"/>
            <h2><img class="flag" src="{$flagPath}\Flags\{$country}.png" alt=""/><xsl:value-of select="$country"/> (<xsl:value-of select="count($members)"/>)</h2>
            <table class="data">
              <xsl:for-each select="$members">
                <tr>
                  <td><xsl:value-of select="Name"/></td>
                  <xsl:if test="$showClubs='true'"><td><xsl:value-of select="PrimaryClubAbbr"/></td></xsl:if>
                  <xsl:if test="$showDivs='true'"><td><xsl:value-of select="DivisionAbbr"/></td></xsl:if>
                  <td class="num"><xsl:choose><xsl:when test="$rankType='rating' or $rankType='rankrating'"><xsl:value-of select="Rating"/></xsl:when><xsl:otherwise><xsl:value-of select="Rank1"/></xsl:otherwise></xsl:choose></td>
                </tr>
              </xsl:for-each>
            </table>
          </xsl:for-each>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
