/*
 * Base component that forwards Unity's Awake, Start and Update, and the public OnCursolEnter,
 * OnCursolExit and OnCursolClick entry points, to virtual hooks that do nothing here, so
 * subclasses override only the hooks they need.
 */
using UnityEngine;

namespace Assets.script.Tool
{
	public class InputBase : MonoBehaviour
	{
		private void Awake()
		{
			this.AwakeProc();
		}

		private void Start()
		{
			this.StartProc();
		}

		private void Update()
		{
			this.UpdateProc();
		}

		protected virtual void AwakeProc()
		{
		}

		protected virtual void StartProc()
		{
		}

		protected virtual void UpdateProc()
		{
		}

		protected virtual void CursolEnterProc()
		{
		}

		protected virtual void CursolExitProc()
		{
		}

		protected virtual void CursolClickProc()
		{
		}

		public void OnCursolEnter()
		{
			this.CursolEnterProc();
		}

		public void OnCursolExit()
		{
			this.CursolExitProc();
		}

		public void OnCursolClick()
		{
			this.CursolClickProc();
		}
	}
}
