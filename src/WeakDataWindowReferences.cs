/*
 * Keeps a growable array of weak references to DataWindows so they can be reached for
 * notifications without being kept alive. Slots are filled from the front and never reset to null;
 * removal clears only a reference's Target. Because of this, a null slot marks the end of the used
 * part, and searches stop there. Slots whose target has been collected or cleared are reused by
 * AddDataWindow.
 */
namespace Sybase.DataWindow
{
	internal class WeakDataWindowReferences
	{
		public WeakDataWindowReferences()
		{
		}

        /// <summary>
        /// Null until the first add, then 10 slots, growing by 10 when every slot holds a live
        /// reference.
        /// </summary>
        private System.WeakReference[] WeakDataWindowCache = null;

		internal void AddDataWindow(IDataWindowBase DataWindow)
		{
			if ( WeakDataWindowCache == null)
			{
				WeakDataWindowCache = new System.WeakReference[10];
				WeakDataWindowCache[0] = new System.WeakReference(DataWindow);
			}
			else
			{
				// With 10 live entries, no slot is free, so a 20-slot array is made and the new
				// reference goes to index 10.
				int iMaxNumber = WeakDataWindowCache.Length;
				for(int ii=0; ii< iMaxNumber; ii++)
				{
					System.WeakReference item_weakref = WeakDataWindowCache[ii] as System.WeakReference;
					if (item_weakref == null)
					{
						WeakDataWindowCache[ii] = new System.WeakReference(DataWindow);
						return;
					}
					else if (item_weakref.IsAlive == false)
					{  // Found an availabe one.
						// A dead or removed slot is reused by retargeting its existing
						// WeakReference.
						item_weakref.Target = DataWindow;
						return;
					}
				}

				// Realloc the array.
				System.WeakReference[] new_cache = new System.WeakReference[iMaxNumber+10];
				for(int ii=0; ii< iMaxNumber; ii++)
				{
					new_cache[ii] = WeakDataWindowCache[ii];
				}
				
				// Update the new one.
				new_cache[iMaxNumber] = new System.WeakReference(DataWindow);
				
				// Assign the cache to ref.
				WeakDataWindowCache = new_cache;
			}
		}


		/// <summary>
		/// Clears only the first match; because adds do not skip duplicates, a DataWindow added
		/// twice needs two removals.
		/// </summary>
		internal void RemoveDataWindow(IDataWindowBase DataWindow)
		{
			if (WeakDataWindowCache != null)
			{
				int iMaxNumber = WeakDataWindowCache.Length;
				for(int ii=0; ii< iMaxNumber; ii++)
				{
					System.WeakReference item_weakref = WeakDataWindowCache[ii] as System.WeakReference;
					if (item_weakref == null)
					{
						break; // No need to continue search.
					}
					else 
					{
						try
						{
							// Reading Target can throw InvalidOperationException; such slots are
							// skipped.
							if ( DataWindow == item_weakref.Target )
							{
								// Remove it.
								item_weakref.Target = null;
								break;
							}
						}
						catch(System.InvalidOperationException)
						{}
					}
				}
			}
		}

		internal void LoopDataWindows(LoopDataWindowCallBackHandler CallBackHandler)
		{
			if (WeakDataWindowCache != null && CallBackHandler != null)
			{
				int iMaxNumber = WeakDataWindowCache.Length;
				for(int ii=0; ii< iMaxNumber; ii++)
				{
					System.WeakReference item_weakref = WeakDataWindowCache[ii] as System.WeakReference;
					IDataWindowBase IDW = null;
					// The first null slot ends the loop, since no slot after it has been filled.
					if (item_weakref == null)
					{
						return; // No need to continue search.
					}
					else 
					{
						try
						{
							// A target can still vanish after IsAlive, which is why IDW is tested
							// for null before the callback.
							if( item_weakref.IsAlive == false)
								continue;

							// Get the data window.
							IDW = (IDataWindowBase)item_weakref.Target;
						}
						catch(System.InvalidOperationException)
						{
							continue;
						}
					}

					if (IDW != null)
					{
						CallBackHandler(IDW);
					}
				}
			}
		}
	}
}
