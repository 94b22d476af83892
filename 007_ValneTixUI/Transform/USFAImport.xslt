<?xml version="1.0" encoding="utf-8"?>
<!-- USA Fencing registration file (FencingData in the member site's namespace, see UsfaImport.xsd)
     to a tournament file the loader reads. Clubs keep their USFAMemberNum as id and people their
     PersonID, so a later re-import (UsfaXmlCompetitorImporter) finds them, the tournament by its
     TournamentID and each event by its EventID. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:usfa="https://member.usafencing.org/" xmlns="http://www.valnetix.com" exclude-result-prefixes="usfa">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>
  <xsl:key name="person" match="usfa:PersonDatabase/usfa:Person" use="@PersonID"/>

  <xsl:template match="/usfa:FencingData">
    <ValneTixData version="4.6" ftversion="4.0">
      <ExternalDatabase databaseID="2c8e5f41-7b3d-4e6a-8f90-1a2b3c4d5e6f">
        <ArrayOfClub>
          <xsl:for-each select="usfa:ClubDatabase/usfa:Club">
            <Club id="{@USFAMemberNum}">
              <Name><xsl:value-of select="@Name"/></Name>
              <Abbreviation><xsl:value-of select="@Abbreviation"/></Abbreviation>
              <Location><xsl:value-of select="@Location"/></Location>
              <MemberNum><xsl:value-of select="@USFAMemberNum"/></MemberNum>
              <Division><xsl:if test="@Division != ''"><xsl:value-of select="concat('USFA|', @Division)"/></xsl:if></Division>
              <Country><xsl:value-of select="@Country"/></Country>
            </Club>
          </xsl:for-each>
        </ArrayOfClub>
        <ArrayOfFencer>
          <xsl:for-each select="usfa:PersonDatabase/usfa:Person">
            <Fencer id="{@PersonID}">
              <LastName><xsl:value-of select="@LastName"/></LastName>
              <FirstName><xsl:value-of select="@FirstName"/></FirstName>
              <MiddleName><xsl:value-of select="@MiddleName"/></MiddleName>
              <Suffix><xsl:value-of select="@Suffix"/></Suffix>
              <Nickname><xsl:value-of select="@NickName"/></Nickname>
              <Gender><xsl:value-of select="@Gender"/></Gender>
              <Handedness><xsl:value-of select="@Handedness"/></Handedness>
              <xsl:if test="@BirthYear"><BirthDate><xsl:value-of select="@BirthYear"/>-01-01</BirthDate></xsl:if>
              <BDVerified><xsl:value-of select="@BirthdateVerified = 'True'"/></BDVerified>
              <PhotoURL><xsl:value-of select="@ProfilePicture"/></PhotoURL>
              <Club1><xsl:value-of select="concat(@Club1, substring('0', 1, number(not(@Club1))))"/></Club1>
              <Club2><xsl:value-of select="concat(@Club2, substring('0', 1, number(not(@Club2))))"/></Club2>
              <Country><xsl:call-template name="country"/></Country>
              <Division><xsl:if test="@Division != ''"><xsl:value-of select="concat('USFA|', @Division)"/></xsl:if></Division>
              <xsl:if test="@RegionID"><Region><xsl:value-of select="@RegionID"/></Region></xsl:if>
              <ArrayOfMembership>
                <xsl:for-each select="usfa:Memberships/usfa:Membership[@Org = 'USFA']">
                  <Membership authority="USFA">
                    <xsl:if test="@Expires"><xsl:attribute name="expirationDate"><xsl:value-of select="@Expires"/></xsl:attribute></xsl:if>
                    <xsl:if test="@CanFenceLocal"><xsl:attribute name="canFenceLocal"><xsl:value-of select="@CanFenceLocal"/></xsl:attribute></xsl:if>
                    <xsl:if test="@CanFenceRegional"><xsl:attribute name="canFenceRegional"><xsl:value-of select="@CanFenceRegional"/></xsl:attribute></xsl:if>
                    <xsl:value-of select="."/>
                  </Membership>
                </xsl:for-each>
              </ArrayOfMembership>
              <ArrayOfWeaponRating>
                <xsl:for-each select="usfa:WeaponClassifications/usfa:Classification[@Org = 'USFA']">
                  <WeaponRating weapon="{@Weapon}" authority="USFA"><xsl:value-of select="."/></WeaponRating>
                </xsl:for-each>
              </ArrayOfWeaponRating>
              <ArrayOfRefereeRating>
                <xsl:for-each select="usfa:RefereeRatings/usfa:Rating[@Org = 'USFA']">
                  <RefereeRating weapon="{@Weapon}" authority="USFA"><xsl:value-of select="."/></RefereeRating>
                </xsl:for-each>
              </ArrayOfRefereeRating>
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
          <ExternalID><xsl:value-of select="@TournamentID"/></ExternalID>
          <ExternalIDType>USFA</ExternalIDType>
          <ArrayOfReferee>
            <xsl:for-each select="usfa:Referees/usfa:Referee[key('person', @PersonID)]">
              <Referee id="{position()}"><FencerID><xsl:value-of select="@PersonID"/></FencerID></Referee>
            </xsl:for-each>
          </ArrayOfReferee>
          <ArrayOfPointList/>
          <ArrayOfRanking/>
          <ArrayOfRegFee>
            <xsl:for-each select="../usfa:PersonDatabase/usfa:Person[@RegistrationFeePaid]">
              <RegFee fencerID="{@PersonID}"><xsl:value-of select="@RegistrationFeePaid"/></RegFee>
            </xsl:for-each>
          </ArrayOfRegFee>
          <ArrayOfEvent>
            <xsl:for-each select="usfa:Events/usfa:Event">
              <xsl:variable name="weapon" select="@Weapon"/>
              <xsl:variable name="regs" select="usfa:Reg[key('person', @PersonID)]"/>
              <Event id="{position()}" type="ind">
                <DateTime><xsl:value-of select="@EventDateTime"/></DateTime>
                <Weapon><xsl:value-of select="@Weapon"/></Weapon>
                <GenderMix><xsl:value-of select="@Gender"/></GenderMix>
                <Wheelchair>None</Wheelchair>
                <AgeLimit><xsl:if test="@AgeLimit != ''"><xsl:value-of select="concat('USFA|', @AgeLimit)"/></xsl:if></AgeLimit>
                <Level><xsl:value-of select="@Rating"/></Level>
                <ExternalID><xsl:value-of select="@EventID"/></ExternalID>
                <SeedStrategy type="SeedByRating"><PointList1/><PointList2/><NumProt>0</NumProt></SeedStrategy>
                <ArrayOfCompetitor>
                  <xsl:for-each select="$regs">
                    <xsl:variable name="p" select="key('person', @PersonID)"/>
                    <Competitor type="ind" id="{position()}">
                      <CheckInState>Absent</CheckInState>
                      <xsl:if test="@EventFeePaid"><EventFeePaid><xsl:value-of select="@EventFeePaid"/></EventFeePaid></xsl:if>
                      <MemAuth>USFA</MemAuth>
                      <ArrayOfEventFencer>
                        <EventFencer id="{@PersonID}">
                          <WeaponRating><xsl:value-of select="$p/usfa:WeaponClassifications/usfa:Classification[@Org = 'USFA' and @Weapon = $weapon]"/></WeaponRating>
                          <Club1ID><xsl:value-of select="concat($p/@Club1, substring('0', 1, number(not($p/@Club1))))"/></Club1ID>
                          <Club2ID>0</Club2ID>
                          <Division/>
                          <Country><xsl:for-each select="$p"><xsl:call-template name="country"/></xsl:for-each></Country>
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
                      <xsl:for-each select="$regs"><RoundSeed cid="{position()}"><xsl:value-of select="position()"/></RoundSeed></xsl:for-each>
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

  <!-- A person's country code; USA when the file gives none. -->
  <xsl:template name="country">
    <xsl:choose>
      <xsl:when test="@Country != ''"><xsl:value-of select="translate(@Country, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ')"/></xsl:when>
      <xsl:otherwise>USA</xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
