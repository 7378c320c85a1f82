using System.Threading.Tasks;

namespace Solar.Core.Progress {
	/// <summary>
	/// An interface for progress indicators or other object to implement
	/// The progress indicators will likely be framework specific.
	/// This class may be used for purposes other then a UI element of presenting progress
	/// </summary>
	public interface IProgress {
		/// <summary>
		/// Text shown alongside the progress value.
		/// </summary>
		string Message { get; set; }
		/// <summary>
		/// Value is expected to stay between Minimum and Maximum.
		/// </summary>
		float Value { get; set; }
		float Maximum { get; set; }
		float Minimum { get; set; }
		/// <summary>
		/// Amount added to Value by each call to MakeStep.
		/// </summary>
		float Step { get; set; }
		/// <summary>
		/// Object to lock on when progress is updated from more than one thread.
		/// </summary>
		object SyncRoot { get; }
		/// <summary>
		/// Add value to the current progress object
		/// </summary>
		void AddValue(float val);
		/// <summary>
		/// Move the current progress bar by one step
		/// </summary>
		void MakeStep();
		/// <summary>
		/// Implement this method to yield the ui thread if computations are very frequent
		/// </summary>
		Task YieldToUIIfNecessary();
	}
}
