<?xml version="1.0" encoding="utf-8"?>
<!-- Pool sheets with scores: input ArrayOfPool (PoolScoresRenderer). -->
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
  <xsl:param name="specificPoolNum" select="0"/>

  <xsl:template match="/ArrayOfPool">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <xsl:for-each select="Pool[$specificPoolNum = 0 or PoolNum = $specificPoolNum]">
            <h2>
              Pool <xsl:value-of select="PoolNum"/>
              <xsl:if test="$showStrips='true' and StripNum != ''"> - Strip <xsl:value-of select="StripNum"/></xsl:if>
              <xsl:if test="$showTimes='true' and PoolTime != ''"> - <xsl:value-of select="PoolTime"/></xsl:if>
              <xsl:if test="$showRefs='true' and Referees/Referee"> - Referee: <xsl:for-each select="Referees/Referee"><xsl:if test="position() &gt; 1">, </xsl:if><xsl:value-of select="Name"/></xsl:for-each></xsl:if>
            </h2>
            <table class="data" style="width: {$screenWidth}px;">
              <tr>
                <th>Name</th>
                <xsl:if test="$showClubs='true'"><th>Club</th></xsl:if>
                <xsl:if test="$showDivs='true'"><th>Div</th></xsl:if>
                <xsl:if test="$showCountries='true'"><th>Country</th></xsl:if>
                <xsl:if test="$showRatings='true'"><th>Rating</th></xsl:if>
                <th class="num">#</th>
                <xsl:for-each select="Competitors/PoolCompetitor"><th class="num"><xsl:value-of select="position()"/></th></xsl:for-each>
                <th class="num">V</th><th class="num">V/M</th><th class="num">TS</th><th class="num">TR</th><th class="num">Ind</th><th class="num">Pl</th>
              </tr>
              <xsl:for-each select="Competitors/PoolCompetitor">
                <xsl:variable name="pos" select="position()"/>
                <tr>
                  <td><xsl:value-of select="Name"/></td>
                  <xsl:if test="$showClubs='true'"><td><xsl:value-of select="ClubAbbr"/></td></xsl:if>
                  <xsl:if test="$showDivs='true'"><td><xsl:value-of select="DivAbbr"/></td></xsl:if>
                  <xsl:if test="$showCountries='true'"><td><xsl:value-of select="CountryAbbr"/></td></xsl:if>
                  <xsl:if test="$showRatings='true'"><td><xsl:value-of select="Rating"/></td></xsl:if>
                  <td class="num"><xsl:value-of select="$pos"/></td>
                  <xsl:for-each select="Scores/string">
                    <td class="num"><xsl:if test="position() = $pos"><xsl:attribute name="class">num self</xsl:attribute></xsl:if><xsl:value-of select="."/></td>
                  </xsl:for-each>
                  <td class="num"><xsl:value-of select="Victories"/></td>
                  <td class="num"><xsl:value-of select="WinPercent"/></td>
                  <td class="num"><xsl:value-of select="TouchesScored"/></td>
                  <td class="num"><xsl:value-of select="TouchesReceived"/></td>
                  <td class="num"><xsl:value-of select="Indicator"/></td>
                  <td class="num"><xsl:value-of select="Place"/></td>
                </tr>
              </xsl:for-each>
            </table>
          </xsl:for-each>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
