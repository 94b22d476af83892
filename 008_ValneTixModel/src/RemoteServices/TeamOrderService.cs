using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

#pragma warning disable S1104

namespace ValneTix.Model.RemoteServices
{
	public class TeamOrderPositionDTO
	{
		public string? FencerGuid { get; set; }
		public string? FencerName { get; set; }
		/// <summary>
		/// This is the <see cref="TeamPositions"/> enum converted using ToString().  Ignored
		/// in requests, returned in responses.
		/// </summary>
		public string? Position { get; set; }
	}

	public class TeamOrderResponseDTO
	{
		public long TeamMatchID { get; set; }
		public string? TeamGuid { get; set; }
		public TeamOrderPositionDTO[]? FencerPositions { get; set; }
	}

	public class TeamOrderRequestDTO
	{
		public string? MobileCode { get; set; }
		public string? TeamGuid { get; set; }
		public string? TeamName { get; set; }
		public string? PhoneNum { get; set; }
		public TeamOrderPositionDTO[]? Fencers { get; set; }
		public long TeamMatchID { get; set; }
		public string? OpponentName { get; set; }
		public string? OpponentGuid { get; set; }
		public string? StripNum { get; set; }
		public string? StartTime { get; set; }
		public bool Is123 { get; set; }
	}

	public class TeamOrderService
	{
		public void RequestTeamOrders(List<TeamOrderRequestDTO> dtos)
		{
			// The requests are kept in a static field, so every instance shares the most recent
			// batch and a later call replaces an earlier one.
			s_data = dtos;
		}

		public List<TeamOrderResponseDTO> GetTeamOrders()
		{
			List<TeamOrderResponseDTO> output = new();

			// Returns an empty list if RequestTeamOrders has not yet been called, since the list
			// is null until then.
			if (s_data == null)
				return output;

			foreach (var dto in s_data)
			{
				var response = new TeamOrderResponseDTO();

				response.TeamMatchID = dto.TeamMatchID;
				response.TeamGuid = dto.TeamGuid;

				// Get available team position numbers.
				//
				List<TeamPositions> available = new();
				// A team fences either as 1-2-3 or as 4-5-6; only the three positions of its side
				// can be drawn.
				if (dto.Is123)
				{
					available.Add(TeamPositions.Pos1);
					available.Add(TeamPositions.Pos2);
					available.Add(TeamPositions.Pos3);
				}
				else
				{
					available.Add(TeamPositions.Pos4);
					available.Add(TeamPositions.Pos5);
					available.Add(TeamPositions.Pos6);
				}

				List<TeamOrderPositionDTO> dtos = new();
				// Each of the first three fencers takes a distinct random position, removed so it
				// is never reused; any further fencer becomes the side's alternate (AltLeft or AltRight).
				foreach (var fencer in dto.Fencers!)
				{
					TeamOrderPositionDTO dto3 = new();
					dto3.FencerGuid = fencer.FencerGuid;
					dto3.FencerName = fencer.FencerName;

					// Select random position.
					//
					if (available.Count == 0)
					{
						dto3.Position = (dto.Is123
							? TeamPositions.AltLeft
							: TeamPositions.AltRight).ToString();
					}
					else
					{
						int index = RandomNumber.Next(available.Count);
						dto3.Position = available[index].ToString();
						available.RemoveAt(index);
					}

					dtos.Add(dto3);
				}

				response.FencerPositions = dtos.ToArray();
				output.Add(response);
			}

			return output;
		}

		private static List<TeamOrderRequestDTO>? s_data;
	}
}
