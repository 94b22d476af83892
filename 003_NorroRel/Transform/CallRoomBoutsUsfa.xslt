<?xml version="1.0" encoding="utf-8"?>
<!-- Bouts called to the call room for USFA tournaments: input ArrayOfCallRoomBout (CallRoomBoutsRenderer).
     Domestic events are named with their rating level, and competitors by their last names. -->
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
            <tr><th>Event</th><th>Table</th><th class="num">Strip</th><th class="num">Time</th><th>Left</th><th>Right</th><th>Referee</th></tr>
            <xsl:for-each select="CallRoomBout">
              <tr>
                <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">alt</xsl:attribute></xsl:if>
                <td><xsl:value-of select="concat(Level, ' ', Age, ' ', Gender, ' ', Weapon)"/><xsl:if test="IsTeam='true'"> Team</xsl:if></td>
                <td><xsl:value-of select="TableName"/></td>
                <td class="num"><xsl:value-of select="StripNum"/></td>
                <td class="num"><xsl:value-of select="StartTime"/></td>
                <td><xsl:value-of select="CompetitorLastNameLeft"/></td>
                <td><xsl:value-of select="CompetitorLastNameRight"/></td>
                <td><xsl:value-of select="RefereeName1"/></td>
              </tr>
            </xsl:for-each>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
