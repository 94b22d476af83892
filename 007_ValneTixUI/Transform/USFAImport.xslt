<?xml version="1.0" encoding="utf-8"?>
<!-- USA Fencing registration file (FencingData in the member site's namespace) to a tournament file
     the loader reads. Members are matched to the entries by member number. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:usfa="https://member.usafencing.org/" xmlns="http://www.valnetix.com" exclude-result-prefixes="usfa">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>

  <xsl:template match="/usfa:FencingData">
    <ValneTixData version="4.6" ftversion="4.0">
      <ExternalDatabase databaseID="2c8e5f41-7b3d-4e6a-8f90-1a2b3c4d5e6f">
        <ArrayOfClub>
          <xsl:for-each select="usfa:Member[@Club != '']">
            <Club id="{count(preceding-sibling::usfa:Member) + 1}"><Name><xsl:value-of select="@Club"/></Name></Club>
          </xsl:for-each>
        </ArrayOfClub>
        <ArrayOfFencer>
          <xsl:for-each select="usfa:Member">
            <Fencer id="{count(preceding-sibling::usfa:Member) + 1}">
              <LastName><xsl:value-of select="@LastName"/></LastName>
              <FirstName><xsl:value-of select="@FirstName"/></FirstName>
              <Gender><xsl:value-of select="@Gender"/></Gender>
              <xsl:if test="@BirthDate"><BirthDate><xsl:value-of select="@BirthDate"/></BirthDate></xsl:if>
              <Country>USA</Country>
              <ArrayOfMembership>
                <Membership authority="USFA">
                  <xsl:if test="@Expires"><xsl:attribute name="expirationDate"><xsl:value-of select="@Expires"/></xsl:attribute></xsl:if>
                  <xsl:value-of select="@Number"/>
                </Membership>
              </ArrayOfMembership>
              <ArrayOfWeaponRating/>
              <ArrayOfRefereeRating/>
            </Fencer>
          </xsl:for-each>
        </ArrayOfFencer>
      </ExternalDatabase>
      <xsl:for-each select="usfa:Tournament">
        <Tournament>
          <Name><xsl:value-of select="@Name"/></Name>
          <Venue><xsl:value-of select="@Venue"/></Venue>
          <City><xsl:value-of select="@City"/></City>
          <State><xsl:value-of select="@State"/></State>
          <Country>USA</Country>
          <StartDate><xsl:value-of select="@StartDate"/></StartDate>
          <EndDate><xsl:value-of select="@EndDate"/></EndDate>
          <Authority>USFA</Authority>
          <ArrayOfReferee/>
          <ArrayOfPointList/>
          <ArrayOfRanking/>
          <ArrayOfEvent>
            <xsl:for-each select="usfa:Event">
              <Event id="{position()}" type="ind">
                <DateTime><xsl:value-of select="@StartTime"/></DateTime>
                <Weapon><xsl:value-of select="@Weapon"/></Weapon>
                <GenderMix><xsl:value-of select="@Gender"/></GenderMix>
                <Wheelchair>None</Wheelchair>
                <AgeLimit><xsl:value-of select="@AgeLimit"/></AgeLimit>
                <Level><xsl:value-of select="@Rating"/></Level>
                <SeedStrategy type="SeedByRating"><PointList1/><PointList2/><NumProt>0</NumProt></SeedStrategy>
                <ArrayOfCompetitor>
                  <xsl:for-each select="usfa:Entry">
                    <xsl:variable name="m" select="/usfa:FencingData/usfa:Member[@Number = current()/@MemberNumber]"/>
                    <xsl:variable name="id" select="count($m/preceding-sibling::usfa:Member) + 1"/>
                    <Competitor type="ind" id="{position()}">
                      <CheckInState>Absent</CheckInState>
                      <MemAuth>USFA</MemAuth>
                      <ArrayOfEventFencer>
                        <EventFencer id="{$id}">
                          <WeaponRating><xsl:value-of select="@Rating"/></WeaponRating>
                          <Club1ID><xsl:choose><xsl:when test="$m/@Club != ''"><xsl:value-of select="$id"/></xsl:when><xsl:otherwise>0</xsl:otherwise></xsl:choose></Club1ID>
                          <Club2ID>0</Club2ID>
                          <Division/>
                          <Country>USA</Country>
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
                      <xsl:for-each select="usfa:Entry"><RoundSeed cid="{position()}"><xsl:value-of select="position()"/></RoundSeed></xsl:for-each>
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
