<?xml version="1.0" encoding="utf-8"?>
<!-- Referees' strips across the tournament: input ArrayOfRefStripAssignmentViewModel (RefStripAssignmentsRenderer). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>
  <xsl:param name="bgClass"/>
  <xsl:param name="fontSize" select="'1.00'"/>

  <xsl:template match="/ArrayOfRefStripAssignmentViewModel">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <h1>Referee strip assignments</h1>
          <table class="data">
            <tr><th>Referee</th><th>Event</th><th class="num">Strip</th><th class="num">Time</th><th>Pool / table</th><th>Bout</th></tr>
            <xsl:for-each select="RefStripAssignmentViewModel">
              <tr>
                <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">alt</xsl:attribute></xsl:if>
                <td><xsl:value-of select="RefName"/><xsl:if test="Video='true'"> (video)</xsl:if><xsl:if test="Assist='true'"> (assist)</xsl:if></td>
                <td><xsl:value-of select="EventName"/></td>
                <td class="num"><xsl:value-of select="StripNum"/></td>
                <td class="num"><xsl:value-of select="substring(StartTime, 12, 5)"/></td>
                <td><xsl:choose><xsl:when test="PoolNum &gt; 0">Pool <xsl:value-of select="PoolNum"/></xsl:when><xsl:otherwise><xsl:value-of select="TableName"/></xsl:otherwise></xsl:choose></td>
                <td><xsl:value-of select="Comp1Name"/><xsl:if test="Comp2Name != ''"> - <xsl:value-of select="Comp2Name"/></xsl:if></td>
              </tr>
            </xsl:for-each>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
