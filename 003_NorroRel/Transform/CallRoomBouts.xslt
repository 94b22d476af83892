<?xml version="1.0" encoding="utf-8"?>
<!-- Bouts called to the call room: input ArrayOfCallRoomBout (CallRoomBoutsRenderer), with the large
     flags from flagPath. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>

  <xsl:template match="/ArrayOfCallRoomBout">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body>
        <div class="page"><div class="pageContent">
          <h1>Call room</h1>
          <table class="data">
            <tr><th>Event</th><th>Table</th><th class="num">Strip</th><th class="num">Time</th><th>Left</th><th>Right</th><th>Referees</th></tr>
            <xsl:for-each select="CallRoomBout">
              <tr>
                <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">alt</xsl:attribute></xsl:if>
                <td><xsl:value-of select="concat(Age, ' ', Gender, ' ', Weapon)"/><xsl:if test="IsTeam='true'"> Team</xsl:if></td>
                <td><xsl:value-of select="TableName"/></td>
                <td class="num"><xsl:value-of select="StripNum"/></td>
                <td class="num"><xsl:value-of select="StartTime"/></td>
                <td>
                  <xsl:if test="CompetitorCountryLeft != ''"><img class="flag" src="{$flagPath}\{CompetitorCountryLeft}.png" alt=""/></xsl:if>
                  <xsl:value-of select="CompetitorNameLeft"/>
                  <xsl:if test="IsTeam='true'"><div class="details"><xsl:value-of select="concat(TeamFencerLeft1, ' ', TeamFencerLeft2, ' ', TeamFencerLeft3, ' ', TeamFencerLeft4)"/></div></xsl:if>
                </td>
                <td>
                  <xsl:if test="CompetitorCountryRight != ''"><img class="flag" src="{$flagPath}\{CompetitorCountryRight}.png" alt=""/></xsl:if>
                  <xsl:value-of select="CompetitorNameRight"/>
                  <xsl:if test="IsTeam='true'"><div class="details"><xsl:value-of select="concat(TeamFencerRight1, ' ', TeamFencerRight2, ' ', TeamFencerRight3, ' ', TeamFencerRight4)"/></div></xsl:if>
                </td>
                <td>
                  <xsl:value-of select="RefereeName1"/><xsl:if test="RefereeCountry1 != ''"> (<xsl:value-of select="RefereeCountry1"/>)</xsl:if>
                  <xsl:if test="RefereeName2 != ''"><br/><xsl:value-of select="RefereeName2"/><xsl:if test="RefereeCountry2 != ''"> (<xsl:value-of select="RefereeCountry2"/>)</xsl:if></xsl:if>
                </td>
              </tr>
            </xsl:for-each>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
