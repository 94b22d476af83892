<?xml version="1.0" encoding="utf-8"?>
<!-- The DE bracket: input Elimination (ElimTableauRenderer). The main tableau's tables from
     mainTableStartSize down to mainTableEndSize are shown as columns, then a column of winners. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>
  <xsl:param name="bgClass"/>
  <xsl:param name="fontSize" select="'1.00'"/>
  <xsl:param name="screenHeight" select="600"/>
  <xsl:param name="mainTableStartSize" select="8"/>
  <xsl:param name="mainTableEndSize" select="1"/>
  <xsl:param name="totalNumColumns" select="4"/>
  <xsl:param name="mainTreeEndSize" select="1"/>
  <xsl:param name="showStrips" select="'false'"/>
  <xsl:param name="showRefs" select="'false'"/>
  <xsl:param name="showClubs" select="'false'"/>
  <xsl:param name="showDivs" select="'false'"/>
  <xsl:param name="showCountries" select="'false'"/>
  <xsl:param name="showTimes" select="'false'"/>
  <xsl:param name="showRatings" select="'false'"/>
  <xsl:param name="showUnfinishedBoutRefs" select="'false'"/>
  <xsl:param name="specificPartNum" select="0"/>

  <!-- A part is a slice of every column: 8 parts above a table of 128, 4 above 8, else 1. -->
  <xsl:variable name="numParts">
    <xsl:choose>
      <xsl:when test="$mainTableStartSize &gt; 128">8</xsl:when>
      <xsl:when test="$mainTableStartSize &gt; 8">4</xsl:when>
      <xsl:otherwise>1</xsl:otherwise>
    </xsl:choose>
  </xsl:variable>
  <xsl:variable name="colWidth" select="floor(100 div $totalNumColumns)"/>

  <xsl:template match="/Elimination">
    <xsl:variable name="tables" select="Tableaus/Tableau[1]/Tables/Table[Size &lt;= $mainTableStartSize and Size &gt;= $mainTableEndSize and Size &gt; 1]"/>
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <table style="width: 100%;">
            <tr>
              <xsl:for-each select="$tables">
                <th style="width: {$colWidth}%;"><xsl:value-of select="Name"/></th>
              </xsl:for-each>
              <th style="width: {$colWidth}%;"></th>
            </tr>
            <tr>
              <xsl:for-each select="$tables">
                <td style="vertical-align: middle;">
                  <xsl:for-each select="Bouts/ElimBout">
                    <xsl:variable name="n" select="last()"/>
                    <xsl:if test="$specificPartNum = 0 or (position() &gt; floor(($specificPartNum - 1) * $n div $numParts) and position() &lt;= ceiling($specificPartNum * $n div $numParts))">
                      <xsl:call-template name="bout"/>
                    </xsl:if>
                  </xsl:for-each>
                </td>
              </xsl:for-each>
              <td style="vertical-align: middle;">
                <xsl:for-each select="$tables[last()]/Bouts/ElimBout[Winner]">
                  <div class="bout winner"><xsl:value-of select="Winner/Name"/></div>
                </xsl:for-each>
              </td>
            </tr>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>

  <xsl:template name="bout">
    <div class="bout">
      <xsl:call-template name="competitor">
        <xsl:with-param name="comp" select="TopCompetitor"/>
        <xsl:with-param name="seed" select="TopSeed"/>
        <xsl:with-param name="bye" select="TopBye"/>
      </xsl:call-template>
      <xsl:call-template name="competitor">
        <xsl:with-param name="comp" select="BottomCompetitor"/>
        <xsl:with-param name="seed" select="BottomSeed"/>
        <xsl:with-param name="bye" select="BottomBye"/>
      </xsl:call-template>
      <div class="details">
        <xsl:value-of select="Score"/>
        <xsl:if test="$showStrips='true' and Strip != ''"> Strip <xsl:value-of select="Strip"/></xsl:if>
        <xsl:if test="$showTimes='true' and StartTime != ''"><xsl:text> </xsl:text><xsl:value-of select="StartTime"/></xsl:if>
        <xsl:if test="$showRefs='true' and Referee1 and (Winner or $showUnfinishedBoutRefs='true')"> Ref: <xsl:value-of select="Referee1/Name"/></xsl:if>
      </div>
    </div>
  </xsl:template>

  <xsl:template name="competitor">
    <xsl:param name="comp"/>
    <xsl:param name="seed"/>
    <xsl:param name="bye"/>
    <div>
      <xsl:if test="$comp and $comp/ID = Winner/ID"><xsl:attribute name="class">winner</xsl:attribute></xsl:if>
      <xsl:choose>
        <xsl:when test="$bye='true'">- bye -</xsl:when>
        <xsl:when test="$comp">
          (<xsl:value-of select="$seed"/>) <xsl:value-of select="$comp/Name"/>
          <xsl:if test="$showClubs='true' and $comp/ClubAbbr != ''"><xsl:text> </xsl:text><xsl:value-of select="$comp/ClubAbbr"/></xsl:if>
          <xsl:if test="$showDivs='true' and $comp/DivAbbr != ''"><xsl:text> </xsl:text><xsl:value-of select="$comp/DivAbbr"/></xsl:if>
          <xsl:if test="$showCountries='true' and $comp/CountryAbbr != ''"><xsl:text> </xsl:text><xsl:value-of select="$comp/CountryAbbr"/></xsl:if>
          <xsl:if test="$showRatings='true' and $comp/Rating != ''"><xsl:text> </xsl:text><xsl:value-of select="$comp/Rating"/></xsl:if>
        </xsl:when>
        <xsl:otherwise>&#160;</xsl:otherwise>
      </xsl:choose>
    </div>
  </xsl:template>
</xsl:stylesheet>
