<?xml version="1.0" encoding="utf-8"?>
<!-- Competitors' strips for pools or DEs: input ArrayOfStripAssignment (CompPool/CompElimStripAssignmentsRenderer). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>
  <xsl:param name="bgClass"/>
  <xsl:param name="fontSize" select="'1.00'"/>
  <xsl:param name="isPool" select="'true'"/>
  <xsl:param name="showTimes" select="'false'"/>

  <xsl:template match="/ArrayOfStripAssignment">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <h1><xsl:choose><xsl:when test="$isPool='true'">Pool strip assignments</xsl:when><xsl:otherwise>DE strip assignments</xsl:otherwise></xsl:choose></h1>
          <table class="data">
            <tr>
              <th>Name</th>
              <xsl:if test="$isPool='true'"><th class="num">Pool</th></xsl:if>
              <th class="num">Strip</th>
              <xsl:if test="$showTimes='true'"><th class="num">Time</th></xsl:if>
            </tr>
            <xsl:for-each select="StripAssignment">
              <tr>
                <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">alt</xsl:attribute></xsl:if>
                <td><xsl:value-of select="Name"/></td>
                <xsl:if test="$isPool='true'"><td class="num"><xsl:value-of select="PoolNum"/></td></xsl:if>
                <td class="num"><xsl:value-of select="StripNum"/></td>
                <xsl:if test="$showTimes='true'"><td class="num"><xsl:value-of select="substring(StartTime, 12, 5)"/></td></xsl:if>
              </tr>
            </xsl:for-each>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
