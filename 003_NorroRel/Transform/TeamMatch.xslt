<?xml version="1.0" encoding="utf-8"?>
<!-- One team match, bout by bout: input TeamMatchInfo (TeamMatchRenderer). The top team of the
     parent DE bout is on the left unless swapSides is true. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>
  <xsl:param name="bgClass"/>
  <xsl:param name="fontSize" select="'1.00'"/>
  <xsl:param name="screenWidth" select="800"/>
  <xsl:param name="screenHeight" select="600"/>
  <xsl:param name="swapSides" select="'false'"/>

  <xsl:template match="/TeamMatchInfo">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <h1>
            <xsl:choose>
              <xsl:when test="$swapSides='true'"><xsl:value-of select="Bout/BottomCompetitor/Name"/> - <xsl:value-of select="Bout/TopCompetitor/Name"/></xsl:when>
              <xsl:otherwise><xsl:value-of select="Bout/TopCompetitor/Name"/> - <xsl:value-of select="Bout/BottomCompetitor/Name"/></xsl:otherwise>
            </xsl:choose>
            <xsl:if test="Bout/Score != ''">: <xsl:value-of select="Bout/Score"/></xsl:if>
          </h1>
          <xsl:if test="Bout/Strip != ''"><div class="details">Strip <xsl:value-of select="Bout/Strip"/></div></xsl:if>
          <table class="data" style="width: {$screenWidth}px;">
            <tr><th class="num">Bout</th><th>Fencer</th><th class="num">Score</th><th class="num">Score</th><th>Fencer</th></tr>
            <xsl:for-each select="Match/Encounters/TeamEncounter">
              <tr>
                <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">alt</xsl:attribute></xsl:if>
                <td class="num"><xsl:value-of select="EncounterNum"/></td>
                <xsl:choose>
                  <xsl:when test="$swapSides='true'">
                    <td><xsl:value-of select="FencerNameRight"/></td><td class="num"><xsl:value-of select="ScoreRight"/></td>
                    <td class="num"><xsl:value-of select="ScoreLeft"/></td><td><xsl:value-of select="FencerNameLeft"/></td>
                  </xsl:when>
                  <xsl:otherwise>
                    <td><xsl:value-of select="FencerNameLeft"/></td><td class="num"><xsl:value-of select="ScoreLeft"/></td>
                    <td class="num"><xsl:value-of select="ScoreRight"/></td><td><xsl:value-of select="FencerNameRight"/></td>
                  </xsl:otherwise>
                </xsl:choose>
              </tr>
            </xsl:for-each>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
