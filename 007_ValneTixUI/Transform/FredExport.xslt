<?xml version="1.0" encoding="utf-8"?>
<!-- A tournament file written for AskFRED (ids mapped by FredExport) to an AskFRED results file:
     the same FencingData layout as a pre-registration file, with Context "results" and each
     event's final places. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:ft="http://www.valnetix.com" xmlns="http://www.askfred.net" exclude-result-prefixes="ft">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>
  <xsl:key name="fencer" match="ft:ExternalDatabase/ft:ArrayOfFencer/ft:Fencer" use="@id"/>
  <xsl:key name="club" match="ft:ExternalDatabase/ft:ArrayOfClub/ft:Club" use="@id"/>

  <xsl:template match="/ft:ValneTixData">
    <FencingData Version="1.1" Context="results">
      <xsl:for-each select="ft:Tournament">
        <Tournament TournamentID="{ft:ExternalID}" Org="{ft:Authority}" Name="{ft:Name}" StartDate="{substring(ft:StartDate, 1, 10)}"
                    EndDate="{substring(ft:EndDate, 1, 10)}" Venue="{ft:Venue}" City="{ft:City}" State="{ft:State}">
          <xsl:for-each select="ft:ArrayOfEvent/ft:Event[@type = 'ind']">
            <xsl:variable name="results" select="ft:ArrayOfRound/ft:Round[@type = 'Results']"/>
            <Event EventID="{ft:ExternalID}" Weapon="{ft:Weapon}" Gender="{ft:GenderMix}" AgeLimit="{ft:AgeLimit}" Rating="{ft:Level}" StartTime="{ft:DateTime}">
              <xsl:for-each select="ft:ArrayOfCompetitor/ft:Competitor">
                <xsl:variable name="cid" select="@id"/>
                <xsl:variable name="f" select="key('fencer', ft:ArrayOfEventFencer/ft:EventFencer/@id)"/>
                <Result CompetitorID="{$f/ft:FredID}">
                  <xsl:if test="ft:ArrayOfEventFencer/ft:EventFencer/ft:WeaponRating != ''">
                    <xsl:attribute name="Rating"><xsl:value-of select="ft:ArrayOfEventFencer/ft:EventFencer/ft:WeaponRating"/></xsl:attribute>
                  </xsl:if>
                  <xsl:if test="$results">
                    <xsl:attribute name="Place"><xsl:value-of select="$results/ft:ArrayOfRoundSeed/ft:RoundSeed[@cid = $cid]"/></xsl:attribute>
                  </xsl:if>
                </Result>
              </xsl:for-each>
            </Event>
          </xsl:for-each>
        </Tournament>
      </xsl:for-each>
      <xsl:for-each select="ft:ExternalDatabase/ft:ArrayOfClub/ft:Club">
        <Club ClubID="{ft:FredID}" Name="{ft:Name}" Abbrev="{ft:Abbreviation}"/>
      </xsl:for-each>
      <xsl:for-each select="ft:ExternalDatabase/ft:ArrayOfFencer/ft:Fencer">
        <Competitor CompetitorID="{ft:FredID}" FirstName="{ft:FirstName}" LastName="{ft:LastName}" Gender="{ft:Gender}">
          <xsl:if test="ft:BirthDate != ''"><xsl:attribute name="BirthDate"><xsl:value-of select="substring(ft:BirthDate, 1, 10)"/></xsl:attribute></xsl:if>
          <xsl:for-each select="key('club', ft:Club1)"><xsl:attribute name="ClubID"><xsl:value-of select="ft:FredID"/></xsl:attribute></xsl:for-each>
          <xsl:for-each select="ft:ArrayOfMembership/ft:Membership[1]"><xsl:attribute name="MemberNumber"><xsl:value-of select="."/></xsl:attribute></xsl:for-each>
        </Competitor>
      </xsl:for-each>
    </FencingData>
  </xsl:template>
</xsl:stylesheet>
