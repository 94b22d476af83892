<?xml version="1.0" encoding="utf-8"?>
<!-- AskFRED pre-registration file (FencingData Version 1.1, Context prereg) to a tournament file
     the loader reads. Parameters: auth = authority abbreviation, div = default division abbreviation. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:fred="http://www.askfred.net" xmlns="http://www.valnetix.com" exclude-result-prefixes="fred">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>
  <xsl:param name="auth"/>
  <xsl:param name="div"/>

  <xsl:template match="/fred:FencingData">
    <ValneTixData version="4.6" ftversion="4.0">
      <ExternalDatabase databaseID="6a0f3c52-1d7e-4b8a-9c21-5f4e8d2b7a10">
        <ArrayOfClub>
          <xsl:for-each select="fred:Club">
            <Club id="{@ClubID}">
              <Name><xsl:value-of select="@Name"/></Name>
              <Abbreviation><xsl:value-of select="@Abbrev"/></Abbreviation>
              <FredID><xsl:value-of select="@ClubID"/></FredID>
            </Club>
          </xsl:for-each>
        </ArrayOfClub>
        <ArrayOfFencer>
          <xsl:for-each select="fred:Competitor">
            <Fencer id="{@CompetitorID}">
              <LastName><xsl:value-of select="@LastName"/></LastName>
              <FirstName><xsl:value-of select="@FirstName"/></FirstName>
              <Gender><xsl:value-of select="@Gender"/></Gender>
              <xsl:if test="@BirthDate"><BirthDate><xsl:value-of select="@BirthDate"/></BirthDate></xsl:if>
              <FredID><xsl:value-of select="@CompetitorID"/></FredID>
              <Club1><xsl:value-of select="concat(@ClubID, substring('0', 1, number(not(@ClubID))))"/></Club1>
              <ArrayOfMembership>
                <xsl:if test="@MemberNumber"><Membership authority="{$auth}"><xsl:value-of select="@MemberNumber"/></Membership></xsl:if>
              </ArrayOfMembership>
              <ArrayOfWeaponRating>
                <xsl:for-each select="/fred:FencingData/fred:Tournament/fred:Event/fred:PreReg[@CompetitorID = current()/@CompetitorID and @Rating != '']">
                  <WeaponRating weapon="{../@Weapon}" authority="{$auth}"><xsl:value-of select="@Rating"/></WeaponRating>
                </xsl:for-each>
              </ArrayOfWeaponRating>
              <ArrayOfRefereeRating/>
            </Fencer>
          </xsl:for-each>
        </ArrayOfFencer>
      </ExternalDatabase>
      <xsl:for-each select="fred:Tournament">
        <Tournament>
          <Name><xsl:value-of select="@Name"/></Name>
          <Venue><xsl:value-of select="@Venue"/></Venue>
          <City><xsl:value-of select="@City"/></City>
          <State><xsl:value-of select="@State"/></State>
          <Country>USA</Country>
          <StartDate><xsl:value-of select="@StartDate"/></StartDate>
          <EndDate><xsl:value-of select="@EndDate"/></EndDate>
          <Authority><xsl:value-of select="$auth"/></Authority>
          <ExternalID><xsl:value-of select="@TournamentID"/></ExternalID>
          <ExternalIDType>AskFRED</ExternalIDType>
          <ArrayOfReferee/>
          <ArrayOfPointList/>
          <ArrayOfRanking/>
          <ArrayOfEvent>
            <xsl:for-each select="fred:Event">
              <Event id="{position()}" type="ind">
                <DateTime><xsl:value-of select="@StartTime"/></DateTime>
                <Weapon><xsl:value-of select="@Weapon"/></Weapon>
                <GenderMix><xsl:value-of select="@Gender"/></GenderMix>
                <Wheelchair>None</Wheelchair>
                <AgeLimit><xsl:value-of select="@AgeLimit"/></AgeLimit>
                <Level><xsl:value-of select="@Rating"/></Level>
                <ExternalID><xsl:value-of select="@EventID"/></ExternalID>
                <SeedStrategy type="SeedByRating"><PointList1/><PointList2/><NumProt>0</NumProt></SeedStrategy>
                <ArrayOfCompetitor>
                  <xsl:for-each select="fred:PreReg">
                    <xsl:variable name="c" select="/fred:FencingData/fred:Competitor[@CompetitorID = current()/@CompetitorID]"/>
                    <Competitor type="ind" id="{position()}">
                      <CheckInState>Absent</CheckInState>
                      <MemAuth><xsl:value-of select="$auth"/></MemAuth>
                      <ArrayOfEventFencer>
                        <EventFencer id="{@CompetitorID}">
                          <WeaponRating><xsl:value-of select="@Rating"/></WeaponRating>
                          <Club1ID><xsl:value-of select="concat($c/@ClubID, substring('0', 1, number(not($c/@ClubID))))"/></Club1ID>
                          <Club2ID>0</Club2ID>
                          <Division><xsl:if test="$div != ''"><xsl:value-of select="concat($auth, '|', $div)"/></xsl:if></Division>
                          <Country/>
                        </EventFencer>
                      </ArrayOfEventFencer>
                    </Competitor>
                  </xsl:for-each>
                </ArrayOfCompetitor>
                <ArrayOfRound>
                  <Round type="Registration" num="0">
                    <Finished>False</Finished>
                    <NumByes>0</NumByes>
                    <ArrayOfRoundSeed>
                      <xsl:for-each select="fred:PreReg"><RoundSeed cid="{position()}"><xsl:value-of select="position()"/></RoundSeed></xsl:for-each>
                    </ArrayOfRoundSeed>
                    <ArrayOfReferee/>
                    <ArrayOfWDXCompetitor/>
                    <ArrayOfElimination/>
                  </Round>
                </ArrayOfRound>
              </Event>
            </xsl:for-each>
          </ArrayOfEvent>
        </Tournament>
      </xsl:for-each>
    </ValneTixData>
  </xsl:template>
</xsl:stylesheet>
