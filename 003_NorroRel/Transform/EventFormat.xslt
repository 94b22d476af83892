<?xml version="1.0" encoding="utf-8"?>
<!-- The rounds of an event: input EventFormat (EventFormatRenderer). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="localPath"/>
  <xsl:param name="flagPath"/>
  <xsl:param name="langCode"/>
  <xsl:param name="bgClass"/>
  <xsl:param name="fontSize" select="'1.00'"/>
  <xsl:param name="screenWidth" select="800"/>

  <xsl:template match="/EventFormat">
    <html>
      <head><link rel="stylesheet" type="text/css" href="{$localPath}\Styles\default.css"/></head>
      <body class="{$bgClass}" style="font-size: {$fontSize}em;">
        <div class="page"><div class="pageContent">
          <h1>Event format: <xsl:value-of select="NumCompetitors"/> competitors</h1>
          <table class="data" style="width: {$screenWidth}px;">
            <tr><th class="num">Round</th><th>Type</th><th class="num">Competitors</th><th>Format</th></tr>
            <xsl:for-each select="RoundFormats/RoundFormat">
              <tr>
                <td class="num"><xsl:value-of select="RoundNum"/></td>
                <td><xsl:value-of select="RoundType"/></td>
                <td class="num"><xsl:value-of select="NumCompsInRound"/><xsl:if test="NumByes &gt; 0"> (<xsl:value-of select="NumByes"/> byes)</xsl:if></td>
                <td>
                  <xsl:for-each select="PoolRoundFormat">
                    <xsl:if test="NumPoolSize1 &gt; 0"><xsl:value-of select="NumPoolSize1"/> pools of <xsl:value-of select="PoolSize1"/></xsl:if>
                    <xsl:if test="NumPoolSize2 &gt; 0">, <xsl:value-of select="NumPoolSize2"/> pools of <xsl:value-of select="PoolSize2"/></xsl:if>
                    <xsl:if test="NumToPromote &gt; 0">; <xsl:value-of select="NumToPromote"/> promoted</xsl:if>
                  </xsl:for-each>
                  <xsl:for-each select="ElimRoundFormat">
                    Table of <xsl:value-of select="TableSize"/>
                    <xsl:if test="DETo &gt; 0">, fenced to <xsl:value-of select="DETo"/></xsl:if>
                    <xsl:if test="CompleteTableau='true'">, complete tableau</xsl:if>
                    <xsl:if test="FenceOff='true'">, fence-off for third</xsl:if>
                    <xsl:if test="RepSize &gt; 0">, repechage of <xsl:value-of select="RepSize"/></xsl:if>
                  </xsl:for-each>
                </td>
              </tr>
            </xsl:for-each>
          </table>
        </div></div>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
