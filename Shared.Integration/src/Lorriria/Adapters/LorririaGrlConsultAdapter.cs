/*
 * Offers one method per lookup area. Each creates a new area object and passes its arguments and
 * sessionId to that object's Get, or to List for the entity list, returning the result unchanged.
 * The adapter holds no state, so calls need no order. The caller supplies the session id, such as
 * LorririaAuthenticationAdapter.SessionID.
 */
using System.Collections.Generic;
using Shared.Integration.Lorriria.Data;
using Shared.Integration.Lorriria.Areas;

namespace Shared.Integration.Lorriria.Adapters {
	public class LorririaGrlConsultAdapter {
		/// <summary>
		/// ativoPost is nullable and reaches the area unchanged, null included.
		/// </summary>
		public LorririaGrlPostal GrlPostalArea(string numPost, string codPost, string desigPost, bool? ativoPost, string sessionId) {
			var postal = new LorririaGrlPostalArea();
			return postal.Get(numPost, codPost, desigPost, ativoPost, sessionId);
		}

		public LorririaGrlNaci GrlNaciArea(string codNaci, string desigNaci, string sessionId) {
			var naci = new LorririaGrlNaciArea();
			return naci.Get(codNaci, desigNaci, sessionId);
		}

		public LorririaGrlIdent GrlIdentArea(string codTpIdent, string desigIdent, string sessionId) {
			var ident = new LorririaGrlIdentArea();
			return ident.Get(codTpIdent, desigIdent, sessionId);
		}

		public LorririaGrlPais GrlPaisArea(string codPais, string desigPais, string sessionId) {
			var pais = new LorririaGrlPaisArea();
			return pais.Get(codPais, desigPais, sessionId);
		}

		/// <summary>
		/// The freg argument is passed to both the Freg and Sitios areas.
		/// </summary>
		public LorririaGrlFreg GrlFregArea(string freg, string desigFreg, string nivelFreg, string sessionId) {
			var Freg = new LorririaGrlFregArea();
			return Freg.Get(freg, desigFreg, nivelFreg, sessionId);
		}

		public LorririaGrlSitios GrlSitiosArea(string freg, string sitio, string desigSitio, string sessionId) {
			var sit = new LorririaGrlSitiosArea();
			return sit.Get(freg, sitio, desigSitio, sessionId);
		}

		public LorririaGrlTpMor GrlTpMorArea(string tpMor, string desigMor, string sessionId) {
			var tpmor = new LorririaGrlTpMorArea();
			return tpmor.Get(tpMor, desigMor, sessionId);
		}

		/// <summary>
		/// Returns the single entity from Get for the given numfEnti, numContrib and numCc.
		/// </summary>
		public LorririaGrlEntity GrlEntArea(string numfEnti, string numContrib, string numCc, string sessionId) {
			var entity = new LorririaGrlEntityArea();
			return entity.Get(numfEnti, numContrib, numCc, sessionId);
		}

		/// <summary>
		/// Takes the same three filters as GrlEntArea but returns the sequence produced by List.
		/// </summary>
		public IEnumerable<LorririaGrlEntity> GrlEntAreaList(string numfEnti, string numContrib, string numCc, string sessionId) {
			var entity = new LorririaGrlEntityArea();
			return entity.List(numfEnti, numContrib, numCc, sessionId);
		}
	}
}
