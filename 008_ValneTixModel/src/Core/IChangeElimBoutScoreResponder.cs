namespace ValneTix.Model.Core
{
	// here, we define a controller that will can respond to various confirmations
	// needed by the model when changing elimination bout scores
	public interface IChangeElimBoutScoreResponder
	{
		/// <summary>
		/// Returns the time mark text for every bout in the given table.
		/// </summary>
		string OnGetAllBoutsInTimeMark(EliminationTree treeData, int tableNum);
		/// <summary>
		/// Each confirmation returns true to go on with the change.
		/// </summary>
		bool OnConfirmClear();					// confirm clearing all singleElim bout scores
		bool OnConfirmClearRep16(int msgNum);	// clear Rep16 and PartA or PartB Rep32
		bool OnConfirmSetRep16(int msgNum);		// set Rep16 and PartA or PartB Rep32
		bool OnConfirmClearRep32(int msgNum);	// clear either Rep32
		bool OnConfirmSetRep32(int msgNum);		// set either Rep32
		bool OnConfirmClearRep64();				// clear Rep64
		bool OnConfirmSetRep64();				// set Rep64
	}
}
