-- The stored procedures of the function imports, as PL/pgSQL functions with their signatures: IN parameters in the
-- model's order (p_<name>), INOUT parameters by the names the callers give them (they come back as one row), result
-- columns as the *_Result types name them. Bodies: the plain read where the name says it, else no rows.
-- A function that returns rows AND has output parameters takes the output parameters as IN parameters here and gives
-- each back as a result column of the same name (the provider copies the first row's columns onto them by name).

CREATE FUNCTION dbo.spo_MAR_insertMarcacaoServicos(p_iduser uuid, p_ind_id uuid, p_ins_id uuid, p_cen_id text, p_pro_id uuid, p_rec_id uuid, p_data timestamp, p_dahora text, p_ahora text, p_tax_id uuid, p_tax_pacote boolean, p_unidmed text, p_punit numeric, p_cpr_id uuid, p_thorid int, p_lotacao int, p_sessao int, p_marcada boolean, p_ins_obs text, p_hod_obs text, p_ul_valor numeric, p_test_encerramento boolean, p_ins_pacote boolean, p_select boolean, p_pode boolean, p_hom_id uuid) RETURNS TABLE("result" int, "hom_id" uuid, "hod_id" uuid, "pode" boolean) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_hom uuid := p_hom_id; v_hod uuid := gen_random_uuid(); v_dow smallint := extract(dow from p_data)::smallint + 1;
BEGIN
    -- A booking (RESULT 1) is refused (RESULT 0) when the slot overlaps an active booking of the same professional or
    -- space that day, or falls on a closure (schedule type 1999) of the centre when asked to check closures.
    IF EXISTS (SELECT 1 FROM dbo.spohorarios_detalhe d JOIN dbo.spohorarios_master m ON m.hom_id = d.hod_homid
               WHERE d.hod_status IS NOT FALSE AND m.hom_status IS NOT FALSE AND m.hom_thorid >= 5000
                 AND d.hod_dataini::date = p_data::date AND d.hod_horaini < p_ahora AND d.hod_horafim > p_dahora
                 AND ((p_pro_id IS NOT NULL AND d.hod_indid = p_pro_id) OR (p_rec_id IS NOT NULL AND d.hod_recid = p_rec_id)))
       OR (p_test_encerramento IS TRUE AND EXISTS (SELECT 1 FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
               WHERE m.hom_thorid = 1999 AND m.hom_cenid = p_cen_id AND m.hom_status IS NOT FALSE
                 AND p_data::date BETWEEN coalesce(d.hod_dataini, m.hom_inicio)::date AND coalesce(d.hod_datafim, m.hom_termino, 'infinity')::date)) THEN
        RETURN QUERY SELECT 0, NULL::uuid, NULL::uuid, false;
        RETURN;
    END IF;
    IF v_hom IS NULL OR NOT EXISTS (SELECT 1 FROM dbo.spohorarios_master WHERE hom_id = v_hom) THEN
        v_hom := gen_random_uuid();
        INSERT INTO dbo.spohorarios_master (hom_id, hom_cenid, hom_recid, hom_indid, hom_taxid, hom_thorid, hom_descricao, hom_controlovagas,
            hom_maxinsc, hom_inicio, hom_termino, hom_status, hom_insid, hom_cprid, hom_insc_ea, hom_opinsert, hom_dtinsert, hom_opmodified, hom_dtmodified)
        VALUES (v_hom, p_cen_id, p_rec_id, p_pro_id, p_tax_id, coalesce(p_thorid, 5000), p_ins_obs, p_lotacao IS NOT NULL,
            p_lotacao, p_data::date, p_data::date, true, p_ins_id, p_cpr_id, 1, p_iduser, now(), p_iduser, now());
    END IF;
    INSERT INTO dbo.spohorarios_detalhe (hod_id, hod_homid, hod_dataini, hod_datafim, hod_diasemana, hod_horaini, hod_horafim, hod_indid, hod_recid,
        hod_lotcheckin, hod_marcacaocheckin, hod_obs, hod_status, hod_opinsert, hod_dtinsert, hod_opmodified, hod_dtmodified)
    VALUES (v_hod, v_hom, p_data::date, p_data::date, v_dow, p_dahora, p_ahora, p_pro_id, p_rec_id,
        p_lotacao, coalesce(p_marcada, false), p_hod_obs, true, p_iduser, now(), p_iduser, now());
    RETURN QUERY SELECT 1, v_hom, v_hod, true;
END
$$;

CREATE FUNCTION dbo.spo_MAR_insertMarcacaoRecinto(p_iduser uuid, p_ind_id uuid, p_ent_id uuid, p_ins_id uuid, p_cen_id text, p_prof_id uuid, p_rec_id uuid, p_data timestamp, p_dahora text, p_ahora text, p_tax_id uuid, p_unidmed text, p_punit numeric, p_cpr_id uuid, p_thorid int, p_lotacao int, p_sessao int, p_ins_obs text, p_hod_obs text, p_ul_valor numeric, p_pro_id uuid, p_test_encerramento boolean, INOUT "pode" boolean, INOUT "hom_id" uuid, INOUT "hom_idmarcacao" uuid, INOUT "return" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_hod uuid := gen_random_uuid(); v_dow smallint := extract(dow from p_data)::smallint + 1;
BEGIN
    -- A space booking: refused (RETURN 0, POD false) when the space is taken in that slot or the centre is closed that day.
    IF EXISTS (SELECT 1 FROM dbo.spohorarios_detalhe d JOIN dbo.spohorarios_master m ON m.hom_id = d.hod_homid
               WHERE d.hod_status IS NOT FALSE AND m.hom_status IS NOT FALSE AND m.hom_thorid >= 5000 AND d.hod_recid = p_rec_id
                 AND d.hod_dataini::date = p_data::date AND d.hod_horaini < p_ahora AND d.hod_horafim > p_dahora)
       OR (p_test_encerramento IS TRUE AND EXISTS (SELECT 1 FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
               WHERE m.hom_thorid = 1999 AND m.hom_cenid = p_cen_id AND m.hom_status IS NOT FALSE
                 AND p_data::date BETWEEN coalesce(d.hod_dataini, m.hom_inicio)::date AND coalesce(d.hod_datafim, m.hom_termino, 'infinity')::date)) THEN
        pode := false; hom_id := NULL; hom_idmarcacao := NULL; "return" := 0;
        RETURN;
    END IF;
    hom_id := gen_random_uuid();
    INSERT INTO dbo.spohorarios_master (hom_id, hom_cenid, hom_recid, hom_indid, hom_taxid, hom_thorid, hom_descricao, hom_controlovagas,
        hom_maxinsc, hom_inicio, hom_termino, hom_status, hom_insid, hom_cprid, hom_idmarcacao, hom_insc_ea, hom_opinsert, hom_dtinsert, hom_opmodified, hom_dtmodified)
    VALUES (spo_MAR_insertMarcacaoRecinto.hom_id, p_cen_id, p_rec_id, p_prof_id, p_tax_id, coalesce(p_thorid, 5000), p_ins_obs, p_lotacao IS NOT NULL,
        p_lotacao, p_data::date, p_data::date, true, p_ins_id, p_cpr_id, spo_MAR_insertMarcacaoRecinto.hom_id::text, 1, p_iduser, now(), p_iduser, now());
    INSERT INTO dbo.spohorarios_detalhe (hod_id, hod_homid, hod_dataini, hod_datafim, hod_diasemana, hod_horaini, hod_horafim, hod_indid, hod_recid, hod_proid,
        hod_lotcheckin, hod_obs, hod_status, hod_opinsert, hod_dtinsert, hod_opmodified, hod_dtmodified)
    VALUES (v_hod, spo_MAR_insertMarcacaoRecinto.hom_id, p_data::date, p_data::date, v_dow, p_dahora, p_ahora, p_prof_id, p_rec_id, p_pro_id,
        p_lotacao, p_hod_obs, true, p_iduser, now(), p_iduser, now());
    pode := true; hom_idmarcacao := spo_MAR_insertMarcacaoRecinto.hom_id; "return" := 1;
END
$$;

CREATE FUNCTION dbo.spo_updateIndividuoInscricaoHorario(p_iduser uuid, p_inh_id uuid, p_inh_termino timestamp) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Ends one timetable of an enrolment at the given date.
    UPDATE dbo.spoinshorarios SET inh_termino = p_inh_termino, inh_opmodified = p_iduser, inh_dtmodified = now() WHERE inh_id = p_inh_id;
END
$$;

CREATE FUNCTION dbo.spo_updateIndividuoInscricaoHorariosReset(p_iduser uuid, p_ins_id uuid, p_ins_inicio timestamp, p_data_reset timestamp) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Resets an enrolment's timetables at DATA_RESET: the ones that start after it go, the ones still running end the
    -- day before it, and none starts before the enrolment's start.
    DELETE FROM dbo.spoinshorarios WHERE inh_insid = p_ins_id AND inh_inicio >= p_data_reset;
    UPDATE dbo.spoinshorarios SET inh_termino = p_data_reset::date - 1, inh_opmodified = p_iduser, inh_dtmodified = now()
    WHERE inh_insid = p_ins_id AND (inh_termino IS NULL OR inh_termino >= p_data_reset);
    UPDATE dbo.spoinshorarios SET inh_inicio = p_ins_inicio, inh_opmodified = p_iduser, inh_dtmodified = now()
    WHERE inh_insid = p_ins_id AND p_ins_inicio IS NOT NULL AND inh_inicio < p_ins_inicio;
END
$$;

CREATE FUNCTION dbo.spo_selectIndividuoExtractoSuspensoes(p_ind_id uuid, p_inicio timestamp, p_termino timestamp) RETURNS TABLE("sus_id" uuid, "sus_indid" uuid, "sus_status" boolean, "sus_tsusid" int, "sus_anomes" text, "sus_dadata" timestamp, "sus_adata" timestamp, "sus_todas" boolean, "sus_obs" text, "sus_valorsusp" numeric, "sus_nperiodos" int, "sus_opinsert" uuid, "sus_dtinsert" timestamp, "sus_opmodified" uuid, "sus_dtmodified" timestamp, "tsus_id" int, "tsus_descricao" text, "tsus_status" boolean, "tsus_tipo" text, "tsus_indicacao" text, "tsus_todas" text, "tsus_fcontagem" text, "tsus_naceites" int, "tsus_percabater" numeric, "tsus_valorminimo" numeric, "tsus_nperiodos" smallint, "tsus_opinsert" uuid, "tsus_dtinsert" timestamp, "tsus_opmodified" uuid, "tsus_dtmodified" timestamp) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The member's suspensions (with their type), optionally those overlapping [INICIO, TERMINO], newest first.
    RETURN QUERY SELECT s.sus_id,
           s.sus_indid,
           coalesce(s.sus_status, false),
           s.sus_tsusid,
           s.sus_anomes,
           s.sus_dadata,
           s.sus_adata,
           coalesce(s.sus_todas, false),
           s.sus_obs,
           s.sus_valorsusp,
           s.sus_nperiodos,
           s.sus_opinsert,
           s.sus_dtinsert,
           s.sus_opmodified,
           s.sus_dtmodified,
           coalesce(t.tsus_id, s.sus_tsusid, 0),
           NULL::text,
           false,
           t.tsus_tipo,
           t.tsus_indicacao,
           t.tsus_todas,
           t.tsus_fcontagem,
           t.tsus_naceites,
           t.tsus_percabater,
           t.tsus_valorminimo,
           coalesce(t.tsus_nperiodos, 0::smallint),
           NULL::uuid,
           NULL::timestamp,
           NULL::uuid,
           NULL::timestamp
    FROM dbo.sposuspensoes s LEFT JOIN dbo.spotsuspensoes t ON t.tsus_id = s.sus_tsusid
    WHERE s.sus_indid = p_ind_id AND (p_inicio IS NULL OR s.sus_adata IS NULL OR s.sus_adata >= p_inicio)
      AND (p_termino IS NULL OR s.sus_dadata <= p_termino)
    ORDER BY s.sus_dadata DESC;
END
$$;

CREATE FUNCTION dbo.spo_selectIndividuoInscricoesSuspensao(p_ind_id uuid, p_dataini timestamp, p_datafim timestamp, p_ins_ids text, p_tsus_tipo text) RETURNS TABLE("ins_id" uuid, "ins_cprid" uuid, "ins_inicio" timestamp, "ins_termino" timestamp, "ins_dataultdeb" timestamp, "ins_ptindid" uuid, "ins_preco" numeric, "ins_quant" numeric, "inicio" timestamp, "termino" timestamp, "ins_ivacod" int, "ins_ivaperc" numeric, "ins_respindid" uuid, "ins_respentid" uuid, "ins_mpid" int, "ins_cobrador" uuid, "ins_prmid" uuid, "ins_descod" int, "ins_desperc" numeric, "ins_desfamcod" int, "ins_desfamperc" numeric, "ins_desprocod1" int, "ins_desproperc1" numeric, "ins_despronper1" smallint, "ins_despropon1" int, "ins_desprocod2" int, "ins_desproperc2" numeric, "ins_despronper2" smallint, "ins_despropon2" int, "ins_desprocod3" int, "ins_desproperc3" numeric, "ins_despronper3" smallint, "ins_despropon3" int, "ins_desprocod4" int, "ins_desproperc4" numeric, "ins_despronper4" smallint, "ins_despropon4" int, "ins_desprocod5" int, "ins_desproperc5" numeric, "ins_despronper5" smallint, "ins_despropon5" int, "ins_desprocod6" int, "ins_desproperc6" numeric, "ins_despronper6" smallint, "ins_despropon6" int, "ins_percentagem" numeric, "ins_jarenovou" smallint, "ins_jacancelou" boolean, "ins_cancelarem" timestamp, "ins_opcancelamento" uuid, "ins_dtcancelamento" timestamp, "ins_nib" text, "ins_refsdd" text, "ins_sddemissao" smallint, "ins_sddvmax" numeric, "ins_sdddtmax" timestamp, "ins_obs" text, "tax_id" uuid, "tax_descricao" text, "tax_tipo" text, "tax_unidmed" text, "tax_ndias" int, "tax_epoespecial" text, "tax_terceiro" boolean, "ins_cacifo" int, "tax_protemp" text, "ins_npagam" int, "cen_descforma" text, "cen_descacumulaveis" boolean, "cpr_cenid" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The member's enrolments in force during [DATAINI, DATAFIM] whose tax allows suspensions (or the listed ones).
    RETURN QUERY SELECT i.ins_id,
           i.ins_cprid,
           i.ins_inicio,
           i.ins_termino,
           i.ins_dataultdeb,
           i.ins_ptindid,
           i.ins_preco,
           i.ins_quant,
           (greatest(i.ins_inicio, p_dataini))::timestamp,
           (least(coalesce(i.ins_termino, p_datafim), p_datafim))::timestamp,
           i.ins_ivacod,
           i.ins_ivaperc,
           i.ins_respindid,
           i.ins_respentid,
           i.ins_mpid,
           i.ins_cobrador,
           i.ins_prmid,
           i.ins_descod,
           i.ins_desperc,
           i.ins_desfamcod,
           i.ins_desfamperc,
           i.ins_desprocod1,
           i.ins_desproperc1,
           i.ins_despronper1,
           i.ins_despropon1,
           i.ins_desprocod2,
           i.ins_desproperc2,
           i.ins_despronper2,
           i.ins_despropon2,
           i.ins_desprocod3,
           i.ins_desproperc3,
           i.ins_despronper3,
           i.ins_despropon3,
           i.ins_desprocod4,
           i.ins_desproperc4,
           i.ins_despronper4,
           i.ins_despropon4,
           i.ins_desprocod5,
           i.ins_desproperc5,
           i.ins_despronper5,
           i.ins_despropon5,
           i.ins_desprocod6,
           i.ins_desproperc6,
           i.ins_despronper6,
           i.ins_despropon6,
           i.ins_percentagem,
           i.ins_jarenovou,
           i.ins_jacancelou,
           i.ins_cancelarem,
           i.ins_opcancelamento,
           i.ins_dtcancelamento,
           i.ins_nib,
           i.ins_refsdd,
           i.ins_sddemissao,
           i.ins_sddvmax,
           i.ins_sdddtmax,
           i.ins_obs,
           t.tax_id,
           t.tax_descricao,
           t.tax_tipo,
           t.tax_unidmed,
           t.tax_ndias,
           t.tax_epoespecial,
           t.tax_terceiro,
           i.ins_cacifo,
           t.tax_protemp,
           i.ins_npagam,
           c.cen_descforma,
           c.cen_descacumulaveis,
           p.cpr_cenid
    FROM dbo.spoinscricoes i JOIN dbo.spotaxas t ON t.tax_id = i.ins_txpid
    LEFT JOIN dbo.spocenproj p ON p.cpr_id = i.ins_cprid LEFT JOIN dbo.spocentros c ON c.cen_id = p.cpr_cenid
    WHERE i.ins_indid = p_ind_id AND i.ins_status IS NOT FALSE AND i.ins_jacancelou IS NOT TRUE
      AND (p_datafim IS NULL OR i.ins_inicio <= p_datafim) AND (p_dataini IS NULL OR i.ins_termino IS NULL OR i.ins_termino >= p_dataini)
      AND (nullif(p_ins_ids, '') IS NULL OR i.ins_id::text = ANY (string_to_array(replace(p_ins_ids, ' ', ''), ',')))
      AND (nullif(p_ins_ids, '') IS NOT NULL OR t.tax_suspensoes IS NOT FALSE);
END
$$;

CREATE FUNCTION dbo.spo_insertIndividuoSuspensao(p_iduser uuid, p_ind_id uuid, p_dataini timestamp, p_datafim timestamp, p_idinscricoes text, p_sus_obs text, p_tsus_id int, p_tsus_tipo text, p_tsus_indicacao text, p_tsus_todas text, p_tsus_fcontagem text, p_tsus_naceites int, p_tsus_percabater numeric, p_tsus_valorminimo numeric, p_tsus_nperiodos smallint, p_tsus_valortotal boolean, p_processoautomatico boolean, p_poranomes boolean, p_disponiveis int) RETURNS TABLE("sus_id" uuid, "sus_anomes" text, "sus_dadata" timestamp, "sus_adata" timestamp, "sus_valor_susp" numeric, "sus_nperiodos" int, "disponiveis" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_id uuid := gen_random_uuid(); v_n int; v_disp int;
BEGIN
    -- Records a suspension of the member from DATAINI to DATAFIM for the listed enrolments (all of them when none is
    -- listed): one sposuspensoes row, and the enrolments point at it. Periods: the months touched.
    -- DISPONIVEIS (output, the column disponiveis): how many suspensions of this type the member has left in the
    -- year of DATAINI after this one (TSUS_NACEITES accepted a year; NULL when unlimited). With none left nothing
    -- is recorded: one row without a suspension and DISPONIVEIS 0.
    IF p_tsus_naceites IS NOT NULL THEN
        v_disp := p_tsus_naceites - (SELECT count(*) FROM dbo.sposuspensoes s WHERE s.sus_indid = p_ind_id AND s.sus_tsusid = p_tsus_id
            AND s.sus_status IS NOT FALSE AND extract(year from s.sus_dadata) = extract(year from p_dataini))::int;
        IF v_disp <= 0 THEN
            RETURN QUERY SELECT NULL::uuid, NULL::text, NULL::timestamp, NULL::timestamp, NULL::numeric, NULL::int, 0;
            RETURN;
        END IF;
        v_disp := v_disp - 1;
    END IF;
    v_n := (extract(year from p_datafim) * 12 + extract(month from p_datafim) - extract(year from p_dataini) * 12 - extract(month from p_dataini))::int + 1;
    INSERT INTO dbo.sposuspensoes (sus_id, sus_indid, sus_status, sus_tsusid, sus_anomes, sus_dadata, sus_adata, sus_todas, sus_obs, sus_valorsusp,
        sus_nperiodos, sus_opinsert, sus_dtinsert, sus_opmodified, sus_dtmodified)
    VALUES (v_id, p_ind_id, true, p_tsus_id, CASE WHEN p_poranomes THEN to_char(p_dataini, 'YYYYMM') END, p_dataini, p_datafim,
        nullif(p_idinscricoes, '') IS NULL, p_sus_obs, 0, v_n, p_iduser, now(), p_iduser, now());
    UPDATE dbo.spoinscricoes i SET ins_susid = v_id, ins_tsusid = p_tsus_id, ins_opmodified = p_iduser, ins_dtmodified = now()
    WHERE i.ins_indid = p_ind_id AND i.ins_status IS NOT FALSE
      AND (CASE WHEN nullif(p_idinscricoes, '') IS NULL THEN (i.ins_termino IS NULL OR i.ins_termino >= p_dataini) AND i.ins_inicio <= p_datafim
                ELSE i.ins_id::text = ANY (string_to_array(replace(p_idinscricoes, ' ', ''), ',')) END);
    RETURN QUERY SELECT v_id, CASE WHEN p_poranomes THEN to_char(p_dataini, 'YYYYMM') END, p_dataini, p_datafim, 0::numeric, v_n, v_disp;
END
$$;

-- The timetables of spo_selectCentrosProjectosHorarios and spo_selectCentrosProjectosHorariosIntervaloIdades (not a
-- function import).
CREATE FUNCTION dbo.spo_horarios_base(p_cen_id text, p_pro_id uuid, p_data_inicio timestamp, p_umdia boolean, p_selfservice boolean, p_idademin int, p_idademax int) RETURNS TABLE("tipohori" int, "thor_descricao" text, "dia_semana" smallint, "horaini" text, "horafim" text, "pro_nome" text, "pro_sigla" text, "pro_link" text, "pro_logo" uuid, "pro_anexo" uuid, "pro_cor" text, "hor_nome" text, "hor_maxinsc" int, "hor_insc_ea" int, "hor_insc_es" int, "hor_overbooking" int, "hom_idademin" int, "hom_idademax" int, "hor_id" uuid, "hod_id" uuid, "pro_id" uuid, "ind_id" uuid, "rec_id" uuid, "hod_dtini" timestamp, "ind_nome" text, "rec_nome" text, "newhor" boolean, "althor" boolean, "dtinicio" timestamp, "dttermino" timestamp, "controlovagas" boolean, "lotcheckin" int, "hom_nxpsemana" smallint) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The class timetables (types 3000+) of a centre and project in force on DATA_INICIO's day (UMDIA) or its week:
    -- one row per weekly slot, with project, professional and space; self-service ones only when asked; for ages
    -- (a NULL: no bound) only the ones whose age limits meet [IDADEMIN, IDADEMAX].
    RETURN QUERY SELECT (m.hom_thorid)::int,
           NULL::text,
           (d.hod_diasemana)::smallint,
           (d.hod_horaini)::text,
           (d.hod_horafim)::text,
           p.pro_nome,
           p.pro_sigla,
           p.pro_link,
           p.pro_logo,
           p.pro_anexo,
           p.pro_cor,
           (m.hom_descricao)::text,
           (m.hom_maxinsc)::int,
           (m.hom_insc_ea)::int,
           (m.hom_insc_es)::int,
           (m.hom_overbooking)::int,
           m.hom_idademin,
           m.hom_idademax,
           (m.hom_id)::uuid,
           d.hod_id,
           p.pro_id,
           (coalesce(d.hod_indid, m.hom_indid))::uuid,
           (coalesce(d.hod_recid, m.hom_recid))::uuid,
           (d.hod_dataini)::timestamp,
           (pf.ind_nome)::text,
           r.rec_nome,
           (false)::boolean,
           (false)::boolean,
           (m.hom_inicio)::timestamp,
           (coalesce(m.hom_termino, '9999-12-31'::timestamp))::timestamp,
           (m.hom_controlovagas)::boolean,
           (d.hod_lotcheckin)::int,
           m.hom_nxpsemana
    FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
    LEFT JOIN dbo.spocenproj cp ON cp.cpr_id = m.hom_cprid
    LEFT JOIN dbo.spoprojectos p ON p.pro_id = coalesce(d.hod_proid, cp.cpr_proid)
    LEFT JOIN dbo.sporecintos r ON r.rec_id = coalesce(d.hod_recid, m.hom_recid)
    LEFT JOIN dbo.spoindividuos pf ON pf.ind_id = coalesce(d.hod_indid, m.hom_indid)
    WHERE m.hom_status IS NOT FALSE AND d.hod_status IS NOT FALSE AND m.hom_thorid >= 3000 AND m.hom_thorid <= 3999
      AND (p_cen_id IS NULL OR coalesce(m.hom_cenid, cp.cpr_cenid) = p_cen_id) AND (p_pro_id IS NULL OR p.pro_id = p_pro_id)
      AND (m.hom_inicio IS NULL OR m.hom_inicio::date <= p_data_inicio::date + CASE WHEN p_umdia THEN 0 ELSE 6 END)
      AND (m.hom_termino IS NULL OR m.hom_termino::date >= p_data_inicio::date)
      AND (p_umdia IS NOT TRUE OR d.hod_diasemana = extract(dow from p_data_inicio) + 1)
      AND (p_selfservice IS NOT TRUE OR m.hom_selfservice IS NOT FALSE)
      AND (p_idademax IS NULL OR coalesce(m.hom_idademin, 0) <= p_idademax) AND (p_idademin IS NULL OR coalesce(m.hom_idademax, 999) >= p_idademin)
    ORDER BY d.hod_diasemana, d.hod_horaini;
END
$$;

CREATE FUNCTION dbo.spo_selectCentrosProjectosHorarios(p_cen_id text, p_pro_id uuid, p_data_inicio timestamp, p_umdia boolean, p_selfservice boolean, p_ind_id uuid, p_idade int) RETURNS TABLE("tipohori" int, "thor_descricao" text, "dia_semana" smallint, "horaini" text, "horafim" text, "pro_nome" text, "pro_sigla" text, "pro_link" text, "pro_logo" uuid, "pro_anexo" uuid, "pro_cor" text, "hor_nome" text, "hor_maxinsc" int, "hor_insc_ea" int, "hor_insc_es" int, "hor_overbooking" int, "hom_idademin" int, "hom_idademax" int, "hor_id" uuid, "hod_id" uuid, "pro_id" uuid, "ind_id" uuid, "rec_id" uuid, "hod_dtini" timestamp, "ind_nome" text, "rec_nome" text, "newhor" boolean, "althor" boolean, "dtinicio" timestamp, "dttermino" timestamp, "controlovagas" boolean, "lotcheckin" int, "hom_nxpsemana" smallint) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- For an age, only the timetables whose age limits hold it.
    RETURN QUERY SELECT b.* FROM dbo.spo_horarios_base(p_cen_id, p_pro_id, p_data_inicio, p_umdia, p_selfservice, p_idade, p_idade) b;
END
$$;

CREATE FUNCTION dbo.spo_selectBilLotacao(p_bid_id uuid, p_tax_id uuid, p_data timestamp) RETURNS SETOF numeric LANGUAGE plpgsql AS $$
BEGIN
    -- The occupancy of an event (or of a tax's events) on a date: the quantity of its valid tickets for that day.
    RETURN NEXT (SELECT coalesce(sum(coalesce(b.bid_qtacumulada, 1)), 0) FROM dbo.bilidentificadores b
                 LEFT JOIN dbo.spoinscricoes i ON i.ins_id = b.bid_insid
                 WHERE b.bid_status IS NOT FALSE AND (p_bid_id IS NULL OR b.bid_bevid = p_bid_id) AND (p_tax_id IS NULL OR i.ins_txpid = p_tax_id)
                   AND (p_data IS NULL OR b.bid_dataevento IS NULL OR b.bid_dataevento::date = p_data::date));
END
$$;

CREATE FUNCTION dbo.spo_insertBilIdentificadores(p_iduser uuid, p_bid_identificador text, p_bid_insid uuid, p_bid_bevid uuid, p_bid_thoid uuid, p_bid_qtacumulada numeric, p_qrcode boolean, p_bid_dataevento timestamp, p_bid_tdeid int, p_bid_estado int, p_bid_nreserva text) RETURNS void LANGUAGE plpgsql AS $$
DECLARE v_num int;
BEGIN
    -- Issues a ticket of an enrolment for an event: the next ticket number; its identifier is the one given, else the
    -- number (QR code: a new guid).
    SELECT coalesce(max(bid_numero), 0) + 1 INTO v_num FROM dbo.bilidentificadores;
    INSERT INTO dbo.bilidentificadores (bid_id, bid_numero, bid_identificador, bid_status, bid_estado, bid_insid, bid_bevid, bid_thoid, bid_qtacumulada,
        bid_qtconsumida, bid_dataevento, bid_tdeid, bid_nreserva, bid_opinsert, bid_dtinsert, bid_opmodified, bid_dtmodified)
    VALUES (gen_random_uuid(), v_num, coalesce(nullif(p_bid_identificador, ''), CASE WHEN p_qrcode THEN replace(gen_random_uuid()::text, '-', '') ELSE lpad(v_num::text, 10, '0') END),
        true, coalesce(p_bid_estado, 0), p_bid_insid, p_bid_bevid, p_bid_thoid, p_bid_qtacumulada, 0, p_bid_dataevento, p_bid_tdeid, p_bid_nreserva,
        p_iduser, now(), p_iduser, now());
END
$$;

-- The debts of spo_selectDividasIndividuo and spo_selectDividasEntidade (not a function import): the enrolments of
-- member p_indid or of organisation p_entid (the other NULL), with the result columns the two share in "l".
CREATE TYPE dbo.spo_dividas_linha AS ("ins_cprid" uuid, "ins_txpid" uuid, "ins_prmid" uuid, "ins_tipo" text, "ins_inicio" timestamp, "ins_termino" timestamp, "ins_preco" numeric, "ins_quant" numeric, "ins_descod" int, "ins_desperc" numeric, "ins_desfamcod" int, "ins_desfamperc" numeric, "ins_desprocod1" int, "ins_desproperc1" numeric, "ins_despronper1" smallint, "ins_despropon1" int, "ins_desprocod2" int, "ins_desproperc2" numeric, "ins_despronper2" smallint, "ins_despropon2" int, "ins_desprocod3" int, "ins_desproperc3" numeric, "ins_despronper3" smallint, "ins_despropon3" int, "ins_desprocod4" int, "ins_desproperc4" numeric, "ins_despronper4" smallint, "ins_despropon4" int, "ins_desprocod5" int, "ins_desproperc5" numeric, "ins_despronper5" smallint, "ins_despropon5" int, "ins_desprocod6" int, "ins_desproperc6" numeric, "ins_despronper6" smallint, "ins_despropon6" int, "ins_ivacod" int, "ins_ivaperc" numeric, "ins_japago" numeric, "ins_qtacumulada" numeric, "ins_qtconsumida" numeric, "ins_dataultdeb" timestamp, "ins_ptindid" uuid, "ins_ultvisita" timestamp, "ins_respindid" uuid, "ins_respentid" uuid, "ins_refid" uuid, "ins_tsusid" int, "ins_docempid" int, "ins_doccentro" text, "ins_doccodtd" text, "ins_docnumero" int, "ins_nperiodos" numeric, "ins_npagam" int, "ins_pago" smallint, "ins_jarenovou" smallint, "ins_renovoude" uuid, "ins_jacancelou" boolean, "ins_cancelarem" timestamp, "ins_opcancelamento" uuid, "ins_dtcancelamento" timestamp, "ins_mpid" int, "ins_obs" text, "ins_refsdd" text, "ins_dtinsert" timestamp, "cpr_cenid" text, "cpr_cfgpropinicio" boolean, "cpr_cfgpropinicioforma" text, "cpr_cfgpropiniciodia1" smallint, "cpr_cfgpropiniciodia1p" numeric, "cpr_cfgpropiniciodia2" smallint, "cpr_cfgpropiniciodia2p" numeric, "cpr_cfgpropiniciodia3" smallint, "cpr_cfgpropiniciodia3p" numeric, "cpr_cfgpropiniciodia4" smallint, "cpr_cfgpropiniciodia4p" numeric, "cpr_cfgpropfim" boolean, "cpr_cfgpropfimforma" text, "cpr_cfgpropfimdia1" smallint, "cpr_cfgpropfimdia1p" numeric, "cpr_cfgpropfimdia2" smallint, "cpr_cfgpropfimdia2p" numeric, "cpr_cfgpropfimdia3" smallint, "cpr_cfgpropfimdia3p" numeric, "cpr_cfgpropfimdia4" smallint, "cpr_cfgpropfimdia4p" numeric, "cpr_descppnper1" smallint, "cpr_descppnper1p" numeric, "cpr_descppnper2" smallint, "cpr_descppnper2p" numeric, "cpr_descppnper3" smallint, "cpr_descppnper3p" numeric, "pro_tipo" text, "tax_descricao" text, "tax_multa" boolean, "tax_propinicio" boolean, "tax_propfim" boolean, "tax_suspensoes" boolean, "tax_descfam" boolean, "tax_descqt" boolean, "tax_tipo" text, "tax_unidmed" text, "tax_unidmedren" text, "tax_acumulasessoes" boolean, "tax_diasvalidade" int, "tax_ndias" int, "tax_renovacao" boolean, "tax_renaut" boolean, "tax_renovapara" uuid, "tax_quant" numeric, "tax_preco" numeric, "tax_ivacod" int, "tax_perciva" numeric, "tax_pontosins" int, "tax_pontosper" int, "tax_pontosren" int, "tax_protemp" text, "tax_nxpsemanahor" smallint, "tax_nxpsemana" smallint, "tax_nxpmes" smallint, "tax_promid" uuid, "tax_prominicio" timestamp, "tax_promtermino" timestamp, "tax_terceiro" boolean, "tax_fixos" boolean, "tax_per01" numeric, "tax_val01" numeric, "tax_qtpost01" numeric, "tax_valpost01" numeric, "tax_fixo01" smallint, "tax_des01" text, "tax_per02" numeric, "tax_val02" numeric, "tax_qtpost02" numeric, "tax_valpost02" numeric, "tax_fixo02" smallint, "tax_des02" text, "tax_per03" numeric, "tax_val03" numeric, "tax_qtpost03" numeric, "tax_valpost03" numeric, "tax_fixo03" smallint, "tax_des03" text, "tax_per04" numeric, "tax_val04" numeric, "tax_qtpost04" numeric, "tax_valpost04" numeric, "tax_fixo04" smallint, "tax_des04" text, "tax_per05" numeric, "tax_val05" numeric, "tax_qtpost05" numeric, "tax_valpost05" numeric, "tax_fixo05" smallint, "tax_des05" text, "tax_per06" numeric, "tax_val06" numeric, "tax_qtpost06" numeric, "tax_valpost06" numeric, "tax_fixo06" smallint, "tax_des06" text, "tax_per07" numeric, "tax_val07" numeric, "tax_qtpost07" numeric, "tax_valpost07" numeric, "tax_fixo07" smallint, "tax_des07" text, "tax_per08" numeric, "tax_val08" numeric, "tax_qtpost08" numeric, "tax_valpost08" numeric, "tax_fixo08" smallint, "tax_des08" text, "tax_per09" numeric, "tax_val09" numeric, "tax_qtpost09" numeric, "tax_valpost09" numeric, "tax_fixo09" smallint, "tax_des09" text, "tax_per10" numeric, "tax_val10" numeric, "tax_qtpost10" numeric, "tax_valpost10" numeric, "tax_fixo10" smallint, "tax_des10" text, "tax_per11" numeric, "tax_val11" numeric, "tax_qtpost11" numeric, "tax_valpost11" numeric, "tax_fixo11" smallint, "tax_des11" text, "tax_per12" numeric, "tax_val12" numeric, "tax_qtpost12" numeric, "tax_valpost12" numeric, "tax_fixo12" smallint, "tax_des12" text, "tax_cobra13mes" boolean, "tax_valor13mes" numeric, "tax_sem13apartirde" smallint, "tax_ulvalorminimo" numeric, "tax_ulvalorinc" numeric, "tax_ulconsumomin" numeric, "tax_unidut" text, "cen_descacumulaveis" boolean, "cen_descforma" text, "cen_cfgmulta" boolean, "cen_cfgmultatipo" text, "cen_cfgmultaforma" text, "cen_cfgmultavp1" numeric, "cen_cfgmultavp2" numeric, "cen_cfgmultavp3" numeric, "cen_cfgmultavp4" numeric, "cen_cfgmultavp5" numeric, "cen_cfgmultadia" smallint, "cen_cfgmultadia1" smallint, "cen_cfgmultadia2" smallint, "cen_cfgmultadia3" smallint, "cen_cfgmultadia4" smallint, "cen_cfgmultaquoforma" text, "cen_cfgmultaquovp" numeric, "cen_cfgmultaquodia" smallint, "cen_cfgmultaadiar" boolean, "nlinha" int, "iniciodivida" timestamp, "terminodivida" timestamp, "quantidadedivida" double precision, "descontounitario" numeric, "unitariocomdesconto" numeric, "obrigatorio" boolean, "emulta" boolean, "e13" boolean, "fiminscricao" boolean, "pararenovar" boolean, "existenabd" boolean, "valoremdivida" numeric, "acobrarem" timestamp, "descricaoposteriores" text);

CREATE FUNCTION dbo.spo_dividas_base(p_indid uuid, p_entid uuid, p_responsabilidades boolean, p_datadividas timestamp, p_cprcenid text, p_proid uuid, p_insid uuid, p_considerardocs boolean) RETURNS TABLE("ent_nome" text, "ent_sigla" text, "ent_pais" text, "ent_ncont" text, "ind_nome" text, "ind_nomecartao" text, "ind_pais" text, "ind_ncont" text, "ins_id" uuid, "ins_indid" uuid, "ins_entid" uuid, "l" dbo.spo_dividas_linha, "ins_pacid" int, "ins_bilid" int, "valortotalemdivida" numeric) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
    v_ate timestamp := coalesce(p_datadividas, localtimestamp);
BEGIN
    -- A monthly fee owes one period per calendar month from the day after the last debit (else the start)
    -- up to the debts date, the end or the cancellation date; any other unpaid enrolment or document
    -- owes its price times quantity less what is paid. Discounts apply to the unit price.
    RETURN QUERY
    WITH ins AS (
        SELECT i.* FROM dbo.spoinscricoes i
        LEFT JOIN dbo.spocenproj c ON c.cpr_id = i.ins_cprid
        WHERE (i.ins_indid = p_indid OR i.ins_entid = p_entid
               OR (coalesce(p_responsabilidades, false) AND (i.ins_respindid = p_indid OR i.ins_respentid = p_entid)))
          AND coalesce(i.ins_status, true) AND coalesce(i.ins_pago, 0) <> 1
          AND (p_insid IS NULL OR i.ins_id = p_insid)
          AND (p_cprcenid IS NULL OR c.cpr_cenid = p_cprcenid)
          AND (p_proid IS NULL OR c.cpr_proid = p_proid)
          AND (coalesce(p_considerardocs, true) OR i.ins_doccodtd IS NULL)
    ), d AS (
        SELECT i.ins_id, greatest(g, i.ins_inicio) AS ini,
               least(g + interval '1 month' - interval '1 day', coalesce(i.ins_termino, 'infinity')) AS fim,
               1::numeric AS q, 0::numeric AS pago
        FROM ins i JOIN dbo.spotaxas t ON t.tax_id = i.ins_txpid
        CROSS JOIN LATERAL generate_series(
            date_trunc('month', coalesce(i.ins_dataultdeb + interval '1 day', i.ins_inicio)),
            least(v_ate, coalesce(i.ins_termino, v_ate), coalesce(CASE WHEN i.ins_jacancelou THEN i.ins_cancelarem END, v_ate)),
            interval '1 month') g
        WHERE upper(coalesce(t.tax_unidmed,'')) IN ('M','MES','MENSAL') AND i.ins_doccodtd IS NULL
        UNION ALL
        SELECT i.ins_id, i.ins_inicio, i.ins_termino, coalesce(i.ins_quant, 1), coalesce(i.ins_japago, 0)
        FROM ins i LEFT JOIN dbo.spotaxas t ON t.tax_id = i.ins_txpid
        WHERE NOT (upper(coalesce(t.tax_unidmed,'')) IN ('M','MES','MENSAL') AND i.ins_doccodtd IS NULL) AND coalesce(i.ins_inicio, v_ate) <= v_ate
    ), dd AS (
        SELECT d.*, i.ins_preco AS unit,
               round(coalesce(i.ins_preco, 0) * (1 - coalesce(i.ins_desperc, 0) / 100) * (1 - coalesce(i.ins_desfamperc, 0) / 100), 4) AS unitd
        FROM d JOIN ins i ON i.ins_id = d.ins_id
    )
    SELECT (e.ent_nome)::text,
        (e.ent_sigla)::text,
        (e.ent_pais)::text,
        (e.ent_ncont)::text,
        (ind.ind_nome)::text,
        (ind.ind_nomecartao)::text,
        (ind.ind_pais)::text,
        (ind.ind_ncont)::text,
        (i.ins_id)::uuid,
        (i.ins_indid)::uuid,
        (i.ins_entid)::uuid,
        ROW((i.ins_cprid)::uuid,
        (i.ins_txpid)::uuid,
        (i.ins_prmid)::uuid,
        (i.ins_tipo)::text,
        (i.ins_inicio)::timestamp,
        (i.ins_termino)::timestamp,
        (i.ins_preco)::numeric,
        (i.ins_quant)::numeric,
        (i.ins_descod)::int,
        (i.ins_desperc)::numeric,
        (i.ins_desfamcod)::int,
        (i.ins_desfamperc)::numeric,
        (i.ins_desprocod1)::int,
        (i.ins_desproperc1)::numeric,
        (i.ins_despronper1)::smallint,
        (i.ins_despropon1)::int,
        (i.ins_desprocod2)::int,
        (i.ins_desproperc2)::numeric,
        (i.ins_despronper2)::smallint,
        (i.ins_despropon2)::int,
        (i.ins_desprocod3)::int,
        (i.ins_desproperc3)::numeric,
        (i.ins_despronper3)::smallint,
        (i.ins_despropon3)::int,
        (i.ins_desprocod4)::int,
        (i.ins_desproperc4)::numeric,
        (i.ins_despronper4)::smallint,
        (i.ins_despropon4)::int,
        (i.ins_desprocod5)::int,
        (i.ins_desproperc5)::numeric,
        (i.ins_despronper5)::smallint,
        (i.ins_despropon5)::int,
        (i.ins_desprocod6)::int,
        (i.ins_desproperc6)::numeric,
        (i.ins_despronper6)::smallint,
        (i.ins_despropon6)::int,
        (i.ins_ivacod)::int,
        (i.ins_ivaperc)::numeric,
        (i.ins_japago)::numeric,
        (i.ins_qtacumulada)::numeric,
        (i.ins_qtconsumida)::numeric,
        (i.ins_dataultdeb)::timestamp,
        (i.ins_ptindid)::uuid,
        (i.ins_ultvisita)::timestamp,
        (i.ins_respindid)::uuid,
        (i.ins_respentid)::uuid,
        (i.ins_refid)::uuid,
        (i.ins_tsusid)::int,
        (i.ins_docempid)::int,
        (i.ins_doccentro)::text,
        (i.ins_doccodtd)::text,
        (i.ins_docnumero)::int,
        (i.ins_nperiodos)::numeric,
        (i.ins_npagam)::int,
        (i.ins_pago)::smallint,
        (i.ins_jarenovou)::smallint,
        (i.ins_renovoude)::uuid,
        (i.ins_jacancelou)::boolean,
        (i.ins_cancelarem)::timestamp,
        (i.ins_opcancelamento)::uuid,
        (i.ins_dtcancelamento)::timestamp,
        (i.ins_mpid)::int,
        (i.ins_obs)::text,
        (i.ins_refsdd)::text,
        (i.ins_dtinsert)::timestamp,
        (c.cpr_cenid)::text,
        (c.cpr_cfgpropinicio)::boolean,
        (c.cpr_cfgpropinicioforma)::text,
        (c.cpr_cfgpropiniciodia1)::smallint,
        (c.cpr_cfgpropiniciodia1p)::numeric,
        (c.cpr_cfgpropiniciodia2)::smallint,
        (c.cpr_cfgpropiniciodia2p)::numeric,
        (c.cpr_cfgpropiniciodia3)::smallint,
        (c.cpr_cfgpropiniciodia3p)::numeric,
        (c.cpr_cfgpropiniciodia4)::smallint,
        (c.cpr_cfgpropiniciodia4p)::numeric,
        (c.cpr_cfgpropfim)::boolean,
        (c.cpr_cfgpropfimforma)::text,
        (c.cpr_cfgpropfimdia1)::smallint,
        (c.cpr_cfgpropfimdia1p)::numeric,
        (c.cpr_cfgpropfimdia2)::smallint,
        (c.cpr_cfgpropfimdia2p)::numeric,
        (c.cpr_cfgpropfimdia3)::smallint,
        (c.cpr_cfgpropfimdia3p)::numeric,
        (c.cpr_cfgpropfimdia4)::smallint,
        (c.cpr_cfgpropfimdia4p)::numeric,
        (c.cpr_descppnper1)::smallint,
        (c.cpr_descppnper1p)::numeric,
        (c.cpr_descppnper2)::smallint,
        (c.cpr_descppnper2p)::numeric,
        (c.cpr_descppnper3)::smallint,
        (c.cpr_descppnper3p)::numeric,
        (p.pro_tipo)::text,
        (t.tax_descricao)::text,
        (t.tax_multa)::boolean,
        (t.tax_propinicio)::boolean,
        (t.tax_propfim)::boolean,
        (t.tax_suspensoes)::boolean,
        (t.tax_descfam)::boolean,
        (t.tax_descqt)::boolean,
        (t.tax_tipo)::text,
        (t.tax_unidmed)::text,
        (t.tax_unidmedren)::text,
        (t.tax_acumulasessoes)::boolean,
        (t.tax_diasvalidade)::int,
        (t.tax_ndias)::int,
        (t.tax_renovacao)::boolean,
        (t.tax_renaut)::boolean,
        (t.tax_renovapara)::uuid,
        (t.tax_quant)::numeric,
        (t.tax_preco)::numeric,
        (t.tax_ivacod)::int,
        (t.tax_perciva)::numeric,
        (t.tax_pontosins)::int,
        (t.tax_pontosper)::int,
        (t.tax_pontosren)::int,
        (t.tax_protemp)::text,
        (t.tax_nxpsemanahor)::smallint,
        (t.tax_nxpsemana)::smallint,
        (t.tax_nxpmes)::smallint,
        (t.tax_promid)::uuid,
        (t.tax_prominicio)::timestamp,
        (t.tax_promtermino)::timestamp,
        (t.tax_terceiro)::boolean,
        (t.tax_fixos)::boolean,
        (t.tax_per01)::numeric,
        (t.tax_val01)::numeric,
        (t.tax_qtpost01)::numeric,
        (t.tax_valpost01)::numeric,
        (t.tax_fixo01)::smallint,
        (t.tax_des01)::text,
        (t.tax_per02)::numeric,
        (t.tax_val02)::numeric,
        (t.tax_qtpost02)::numeric,
        (t.tax_valpost02)::numeric,
        (t.tax_fixo02)::smallint,
        (t.tax_des02)::text,
        (t.tax_per03)::numeric,
        (t.tax_val03)::numeric,
        (t.tax_qtpost03)::numeric,
        (t.tax_valpost03)::numeric,
        (t.tax_fixo03)::smallint,
        (t.tax_des03)::text,
        (t.tax_per04)::numeric,
        (t.tax_val04)::numeric,
        (t.tax_qtpost04)::numeric,
        (t.tax_valpost04)::numeric,
        (t.tax_fixo04)::smallint,
        (t.tax_des04)::text,
        (t.tax_per05)::numeric,
        (t.tax_val05)::numeric,
        (t.tax_qtpost05)::numeric,
        (t.tax_valpost05)::numeric,
        (t.tax_fixo05)::smallint,
        (t.tax_des05)::text,
        (t.tax_per06)::numeric,
        (t.tax_val06)::numeric,
        (t.tax_qtpost06)::numeric,
        (t.tax_valpost06)::numeric,
        (t.tax_fixo06)::smallint,
        (t.tax_des06)::text,
        (t.tax_per07)::numeric,
        (t.tax_val07)::numeric,
        (t.tax_qtpost07)::numeric,
        (t.tax_valpost07)::numeric,
        (t.tax_fixo07)::smallint,
        (t.tax_des07)::text,
        (t.tax_per08)::numeric,
        (t.tax_val08)::numeric,
        (t.tax_qtpost08)::numeric,
        (t.tax_valpost08)::numeric,
        (t.tax_fixo08)::smallint,
        (t.tax_des08)::text,
        (t.tax_per09)::numeric,
        (t.tax_val09)::numeric,
        (t.tax_qtpost09)::numeric,
        (t.tax_valpost09)::numeric,
        (t.tax_fixo09)::smallint,
        (t.tax_des09)::text,
        (t.tax_per10)::numeric,
        (t.tax_val10)::numeric,
        (t.tax_qtpost10)::numeric,
        (t.tax_valpost10)::numeric,
        (t.tax_fixo10)::smallint,
        (t.tax_des10)::text,
        (t.tax_per11)::numeric,
        (t.tax_val11)::numeric,
        (t.tax_qtpost11)::numeric,
        (t.tax_valpost11)::numeric,
        (t.tax_fixo11)::smallint,
        (t.tax_des11)::text,
        (t.tax_per12)::numeric,
        (t.tax_val12)::numeric,
        (t.tax_qtpost12)::numeric,
        (t.tax_valpost12)::numeric,
        (t.tax_fixo12)::smallint,
        (t.tax_des12)::text,
        (t.tax_cobra13mes)::boolean,
        (t.tax_valor13mes)::numeric,
        (t.tax_sem13apartirde)::smallint,
        (t.tax_ulvalorminimo)::numeric,
        (t.tax_ulvalorinc)::numeric,
        (t.tax_ulconsumomin)::numeric,
        (t.tax_unidut)::text,
        (cen.cen_descacumulaveis)::boolean,
        (cen.cen_descforma)::text,
        (cen.cen_cfgmulta)::boolean,
        (cen.cen_cfgmultatipo)::text,
        (cen.cen_cfgmultaforma)::text,
        (cen.cen_cfgmultavp1)::numeric,
        (cen.cen_cfgmultavp2)::numeric,
        (cen.cen_cfgmultavp3)::numeric,
        (cen.cen_cfgmultavp4)::numeric,
        NULL::numeric,
        (cen.cen_cfgmultadia)::smallint,
        (cen.cen_cfgmultadia1)::smallint,
        (cen.cen_cfgmultadia2)::smallint,
        (cen.cen_cfgmultadia3)::smallint,
        NULL::smallint,
        NULL::text,
        NULL::numeric,
        NULL::smallint,
        (cen.cen_cfgmultaadiar)::boolean,
        (row_number() OVER (ORDER BY i.ins_id, d.ini))::int,
        (d.ini)::timestamp,
        (d.fim)::timestamp,
        (d.q)::double precision,
        (d.unit - d.unitd)::numeric,
        (d.unitd)::numeric,
        (coalesce(t.tax_obrigatoria, false))::boolean,
        (false)::boolean,
        (false)::boolean,
        (i.ins_termino IS NOT NULL AND d.fim >= i.ins_termino)::boolean,
        (i.ins_termino IS NOT NULL AND d.fim >= i.ins_termino AND coalesce(t.tax_renovacao, false))::boolean,
        (true)::boolean,
        (round(d.unitd * d.q - d.pago, 2))::numeric,
        (d.ini)::timestamp,
        NULL::text)::dbo.spo_dividas_linha,
        (i.ins_pacid)::int,
        (i.ins_bilid)::int,
        (sum(round(d.unitd * d.q - d.pago, 2)) OVER ())::numeric
    FROM dd d
    JOIN dbo.spoinscricoes i ON i.ins_id = d.ins_id
    LEFT JOIN dbo.spoindividuos ind ON ind.ind_id = i.ins_indid
    LEFT JOIN dbo.spoentidades e ON e.ent_id = i.ins_entid
    LEFT JOIN dbo.spocenproj c ON c.cpr_id = i.ins_cprid
    LEFT JOIN dbo.spoprojectos p ON p.pro_id = c.cpr_proid
    LEFT JOIN dbo.spotaxas t ON t.tax_id = i.ins_txpid
    LEFT JOIN dbo.spocentros cen ON cen.cen_id = c.cpr_cenid
    WHERE d.ini <= v_ate AND round(d.unitd * d.q - d.pago, 2) <> 0
    ORDER BY i.ins_id, d.ini;
END $$;

CREATE FUNCTION dbo.spo_selectDividasIndividuo(p_responsabilidades boolean, p_indid uuid, p_dataapuramento timestamp, p_datadividas timestamp, p_cprcenid text, p_proid uuid, p_insid uuid, p_considerardocs boolean, p_ignoraselect boolean, p_datasimulacao timestamp, p_finalconsumerportaldebts boolean, p_valortotalemdivida numeric) RETURNS TABLE("ind_nome" text, "ind_nomecartao" text, "ind_pais" text, "ind_ncont" text, "ins_id" uuid, "ins_indid" uuid, "ins_cprid" uuid, "ins_txpid" uuid, "ins_prmid" uuid, "ins_tipo" text, "ins_inicio" timestamp, "ins_termino" timestamp, "ins_preco" numeric, "ins_quant" numeric, "ins_descod" int, "ins_desperc" numeric, "ins_desfamcod" int, "ins_desfamperc" numeric, "ins_desprocod1" int, "ins_desproperc1" numeric, "ins_despronper1" smallint, "ins_despropon1" int, "ins_desprocod2" int, "ins_desproperc2" numeric, "ins_despronper2" smallint, "ins_despropon2" int, "ins_desprocod3" int, "ins_desproperc3" numeric, "ins_despronper3" smallint, "ins_despropon3" int, "ins_desprocod4" int, "ins_desproperc4" numeric, "ins_despronper4" smallint, "ins_despropon4" int, "ins_desprocod5" int, "ins_desproperc5" numeric, "ins_despronper5" smallint, "ins_despropon5" int, "ins_desprocod6" int, "ins_desproperc6" numeric, "ins_despronper6" smallint, "ins_despropon6" int, "ins_ivacod" int, "ins_ivaperc" numeric, "ins_japago" numeric, "ins_qtacumulada" numeric, "ins_qtconsumida" numeric, "ins_dataultdeb" timestamp, "ins_ptindid" uuid, "ins_ultvisita" timestamp, "ins_respindid" uuid, "ins_respentid" uuid, "ins_refid" uuid, "ins_tsusid" int, "ins_docempid" int, "ins_doccentro" text, "ins_doccodtd" text, "ins_docnumero" int, "ins_nperiodos" numeric, "ins_npagam" int, "ins_pago" smallint, "ins_jarenovou" smallint, "ins_renovoude" uuid, "ins_jacancelou" boolean, "ins_cancelarem" timestamp, "ins_opcancelamento" uuid, "ins_dtcancelamento" timestamp, "ins_mpid" int, "ins_obs" text, "ins_refsdd" text, "ins_dtinsert" timestamp, "cpr_cenid" text, "cpr_cfgpropinicio" boolean, "cpr_cfgpropinicioforma" text, "cpr_cfgpropiniciodia1" smallint, "cpr_cfgpropiniciodia1p" numeric, "cpr_cfgpropiniciodia2" smallint, "cpr_cfgpropiniciodia2p" numeric, "cpr_cfgpropiniciodia3" smallint, "cpr_cfgpropiniciodia3p" numeric, "cpr_cfgpropiniciodia4" smallint, "cpr_cfgpropiniciodia4p" numeric, "cpr_cfgpropfim" boolean, "cpr_cfgpropfimforma" text, "cpr_cfgpropfimdia1" smallint, "cpr_cfgpropfimdia1p" numeric, "cpr_cfgpropfimdia2" smallint, "cpr_cfgpropfimdia2p" numeric, "cpr_cfgpropfimdia3" smallint, "cpr_cfgpropfimdia3p" numeric, "cpr_cfgpropfimdia4" smallint, "cpr_cfgpropfimdia4p" numeric, "cpr_descppnper1" smallint, "cpr_descppnper1p" numeric, "cpr_descppnper2" smallint, "cpr_descppnper2p" numeric, "cpr_descppnper3" smallint, "cpr_descppnper3p" numeric, "pro_tipo" text, "tax_descricao" text, "tax_multa" boolean, "tax_propinicio" boolean, "tax_propfim" boolean, "tax_suspensoes" boolean, "tax_descfam" boolean, "tax_descqt" boolean, "tax_tipo" text, "tax_unidmed" text, "tax_unidmedren" text, "tax_acumulasessoes" boolean, "tax_diasvalidade" int, "tax_ndias" int, "tax_renovacao" boolean, "tax_renaut" boolean, "tax_renovapara" uuid, "tax_quant" numeric, "tax_preco" numeric, "tax_ivacod" int, "tax_perciva" numeric, "tax_pontosins" int, "tax_pontosper" int, "tax_pontosren" int, "tax_protemp" text, "tax_nxpsemanahor" smallint, "tax_nxpsemana" smallint, "tax_nxpmes" smallint, "tax_promid" uuid, "tax_prominicio" timestamp, "tax_promtermino" timestamp, "tax_terceiro" boolean, "tax_fixos" boolean, "tax_per01" numeric, "tax_val01" numeric, "tax_qtpost01" numeric, "tax_valpost01" numeric, "tax_fixo01" smallint, "tax_des01" text, "tax_per02" numeric, "tax_val02" numeric, "tax_qtpost02" numeric, "tax_valpost02" numeric, "tax_fixo02" smallint, "tax_des02" text, "tax_per03" numeric, "tax_val03" numeric, "tax_qtpost03" numeric, "tax_valpost03" numeric, "tax_fixo03" smallint, "tax_des03" text, "tax_per04" numeric, "tax_val04" numeric, "tax_qtpost04" numeric, "tax_valpost04" numeric, "tax_fixo04" smallint, "tax_des04" text, "tax_per05" numeric, "tax_val05" numeric, "tax_qtpost05" numeric, "tax_valpost05" numeric, "tax_fixo05" smallint, "tax_des05" text, "tax_per06" numeric, "tax_val06" numeric, "tax_qtpost06" numeric, "tax_valpost06" numeric, "tax_fixo06" smallint, "tax_des06" text, "tax_per07" numeric, "tax_val07" numeric, "tax_qtpost07" numeric, "tax_valpost07" numeric, "tax_fixo07" smallint, "tax_des07" text, "tax_per08" numeric, "tax_val08" numeric, "tax_qtpost08" numeric, "tax_valpost08" numeric, "tax_fixo08" smallint, "tax_des08" text, "tax_per09" numeric, "tax_val09" numeric, "tax_qtpost09" numeric, "tax_valpost09" numeric, "tax_fixo09" smallint, "tax_des09" text, "tax_per10" numeric, "tax_val10" numeric, "tax_qtpost10" numeric, "tax_valpost10" numeric, "tax_fixo10" smallint, "tax_des10" text, "tax_per11" numeric, "tax_val11" numeric, "tax_qtpost11" numeric, "tax_valpost11" numeric, "tax_fixo11" smallint, "tax_des11" text, "tax_per12" numeric, "tax_val12" numeric, "tax_qtpost12" numeric, "tax_valpost12" numeric, "tax_fixo12" smallint, "tax_des12" text, "tax_cobra13mes" boolean, "tax_valor13mes" numeric, "tax_sem13apartirde" smallint, "tax_ulvalorminimo" numeric, "tax_ulvalorinc" numeric, "tax_ulconsumomin" numeric, "tax_unidut" text, "cen_descacumulaveis" boolean, "cen_descforma" text, "cen_cfgmulta" boolean, "cen_cfgmultatipo" text, "cen_cfgmultaforma" text, "cen_cfgmultavp1" numeric, "cen_cfgmultavp2" numeric, "cen_cfgmultavp3" numeric, "cen_cfgmultavp4" numeric, "cen_cfgmultavp5" numeric, "cen_cfgmultadia" smallint, "cen_cfgmultadia1" smallint, "cen_cfgmultadia2" smallint, "cen_cfgmultadia3" smallint, "cen_cfgmultadia4" smallint, "cen_cfgmultaquoforma" text, "cen_cfgmultaquovp" numeric, "cen_cfgmultaquodia" smallint, "cen_cfgmultaadiar" boolean, "nlinha" int, "iniciodivida" timestamp, "terminodivida" timestamp, "quantidadedivida" double precision, "descontounitario" numeric, "unitariocomdesconto" numeric, "obrigatorio" boolean, "emulta" boolean, "e13" boolean, "fiminscricao" boolean, "pararenovar" boolean, "existenabd" boolean, "valoremdivida" numeric, "acobrarem" timestamp, "descricaoposteriores" text, "ins_pacid" int, "ins_bilid" int, "valortotalemdivida" numeric) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    RETURN QUERY
    SELECT b.ind_nome, b.ind_nomecartao, b.ind_pais, b.ind_ncont, b.ins_id, b.ins_indid, (b.l).*, b.ins_pacid, b.ins_bilid, b.valortotalemdivida
    FROM dbo.spo_dividas_base(p_indid, NULL::uuid, p_responsabilidades, p_datadividas, p_cprcenid, p_proid, p_insid, p_considerardocs) b
    ORDER BY (b.l).nlinha;
END $$;

CREATE FUNCTION dbo.spo_selectIndividuo(p_ind_id uuid, p_selects text) RETURNS TABLE("ind_id" uuid, "ind_pais" text, "ind_ncont" text, "ind_foto" uuid, "ind_nome" text, "ind_nomecartao" text, "ncartao" text, "ind_facebookid" bigint, "ind_email" text, "ind_email1" text, "ind_telemovel1" text, "ind_telemovel2" text, "ind_morada1" text, "ind_morada2" text, "ind_codpostal" text, "ind_dtnasc" timestamp, "idade" int, "anos" int, "mes" int, "ind_sexo" text, "genero" text, "ind_profissao" text, "ind_entid" uuid, "ent_nome" text, "ind_entidade" text, "ind_refsdd" text, "ind_nib" text, "ind_refmb" text, "ind_refulmb" text, "ind_segid" int, "ind_datasegid" timestamp, "seg_descricao" text, "ind_estado" int, "ind_dataestado" timestamp, "est_descricao" text, "ind_disc" text, "dor_id" int, "dor_dor" text, "dor_objectivo" text, "ind_pontos" int, "ind_ulsaldo" numeric, "ind_ultvisita" timestamp, "ind_refind" uuid, "ind_indidgc" uuid, "ind_indidpt" uuid, "ind_indiduv" uuid, "ind_termoresp" boolean, "ind_termorespvalidade" timestamp, "ind_cenidinsc" text, "ind_cenidreceita" text, "ind_socion" int, "ind_sociol" text, "ind_notas" text, "ind_msginterna" text, "ind_entregue" boolean, "ind_dataentregue" timestamp, "ind_opentregue" uuid, "ind_bloqueado" boolean, "ind_opbloqueado" uuid, "ind_dtbloqueado" timestamp, "ind_dtproxcontacto" timestamp, "ind_indidproxcontacto" uuid, "ind_frmversao" int, "ind_anonimo" int, "ind_opinsert" uuid, "ind_dtinsert" timestamp, "ind_opmodified" uuid, "ind_dtmodified" timestamp, "ind_emailfacturacao" boolean, "tempo_anos" int, "tempo_meses" int, "suspensao_ini" timestamp, "suspensao_fim" timestamp, "saldo" numeric, "saldo_sdd" numeric, "saldo_mb" numeric, "n_visitas" int, "m_visitas" numeric, "n_contactos" int, "m_contactos" numeric, "fez_avaliacao" boolean, "ult_avaliacao" timestamp, "pro_avaliacao" timestamp, "identificador" text, "ind_temdocumentos" boolean, "ind_clonadode" uuid, "ind_externalid" text, "ind_naopesquisavel" boolean) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- A member with age, membership time and whether he has documents.
    RETURN QUERY SELECT (i.ind_id)::uuid,
        (i.ind_pais)::text,
        (i.ind_ncont)::text,
        (i.ind_foto)::uuid,
        (i.ind_nome)::text,
        (i.ind_nomecartao)::text,
        NULL::text,
        NULL::bigint,
        (i.ind_email)::text,
        (i.ind_email1)::text,
        (i.ind_telemovel1)::text,
        (i.ind_telemovel2)::text,
        (i.ind_morada1)::text,
        (i.ind_morada2)::text,
        (i.ind_codpostal)::text,
        (i.ind_dtnasc)::timestamp,
        (extract(year FROM age(current_date, i.ind_dtnasc)))::int,
        (extract(year FROM age(current_date, i.ind_dtnasc)))::int,
        (extract(month FROM age(current_date, i.ind_dtnasc)))::int,
        (i.ind_sexo)::text,
        NULL::text,
        (i.ind_profissao)::text,
        NULL::uuid,
        NULL::text,
        NULL::text,
        (i.ind_refsdd)::text,
        (i.ind_nib)::text,
        (i.ind_refmb)::text,
        (i.ind_refulmb)::text,
        (i.ind_segid)::int,
        NULL::timestamp,
        NULL::text,
        (i.ind_estado)::int,
        (i.ind_dataestado)::timestamp,
        NULL::text,
        (i.ind_disc)::text,
        NULL::int,
        NULL::text,
        NULL::text,
        NULL::int,
        (i.ind_ulsaldo)::numeric,
        NULL::timestamp,
        NULL::uuid,
        NULL::uuid,
        NULL::uuid,
        NULL::uuid,
        (i.ind_termoresp)::boolean,
        (i.ind_termorespvalidade)::timestamp,
        (i.ind_cenidinsc)::text,
        (i.ind_cenidreceita)::text,
        (i.ind_socion)::int,
        (i.ind_sociol)::text,
        NULL::text,
        (i.ind_msginterna)::text,
        NULL::boolean,
        NULL::timestamp,
        NULL::uuid,
        (i.ind_bloqueado)::boolean,
        NULL::uuid,
        NULL::timestamp,
        NULL::timestamp,
        NULL::uuid,
        NULL::int,
        (i.ind_anonimo)::int,
        (i.ind_opinsert)::uuid,
        (i.ind_dtinsert)::timestamp,
        (i.ind_opmodified)::uuid,
        (i.ind_dtmodified)::timestamp,
        NULL::boolean,
        (extract(year FROM age(current_date, i.ind_dtinsert)))::int,
        (extract(month FROM age(current_date, i.ind_dtinsert)))::int,
        NULL::timestamp,
        NULL::timestamp,
        (i.ind_ulsaldo)::numeric,
        NULL::numeric,
        NULL::numeric,
        NULL::int,
        NULL::numeric,
        NULL::int,
        NULL::numeric,
        NULL::boolean,
        NULL::timestamp,
        NULL::timestamp,
        NULL::text,
        (EXISTS (SELECT 1 FROM dbo.spodocumentos_master m WHERE m.cma_indid = i.ind_id))::boolean,
        NULL::uuid,
        (i.ind_externalid)::text,
        (i.ind_naopesquisavel)::boolean
    FROM dbo.spoindividuos i WHERE i.ind_id = p_ind_id;
END $$;

CREATE FUNCTION dbo.spo_insertDocumentoMPagamento(p_iduser uuid, p_mpag_empid int, p_mpag_centro text, p_mpag_codtd text, p_mpag_numero int, p_mpag_mpid int, p_mpag_sigla text, p_mpag_valor numeric, p_mpag_mpnumero text, p_mpag_entidade text, p_mpag_sddnemissao int, p_mpag_data timestamp, INOUT "mpag_id" uuid) LANGUAGE plpgsql AS $$
BEGIN
    -- Stores one means of payment of a document under a new mpag_id, which comes back.
    mpag_id := gen_random_uuid();
    INSERT INTO dbo.spodocumentos_mpag (mpag_id, mpag_empid, mpag_centro, mpag_codtd, mpag_numero, mpag_mpid, mpag_sigla, mpag_valor,
        mpag_mpnumero, mpag_entidade, mpag_data, mpag_dtinsert, mpag_dtmodified)
    VALUES (mpag_id, p_mpag_empid, p_mpag_centro, p_mpag_codtd, p_mpag_numero, p_mpag_mpid, p_mpag_sigla, p_mpag_valor,
        p_mpag_mpnumero, p_mpag_entidade, p_mpag_data, localtimestamp, localtimestamp);
END $$;

CREATE FUNCTION dbo.spo_insertULMovimento(p_ul_indid uuid, p_ul_entid uuid, p_ul_data timestamp, p_ul_manual boolean, p_ul_tipo int, p_ul_descricao text, p_ul_valor numeric, p_ul_insid uuid, p_ul_movid uuid, p_ul_mpagid uuid, p_ul_cdeid uuid, p_iduser uuid, p_ul_abate boolean, p_ul_actualizains boolean, p_ul_homid uuid) RETURNS SETOF uuid LANGUAGE plpgsql AS $$
DECLARE v_id uuid;
BEGIN
    -- A free-use account movement: stores it under a new id, which comes back, and moves the member's balance by its value.
    v_id := gen_random_uuid();
    INSERT INTO dbo.spoutilizacaolivre (ul_id, ul_data, ul_descricao, ul_indid, ul_movid, ul_status, ul_tipo, ul_valor)
    VALUES (v_id, coalesce(p_ul_data, localtimestamp), p_ul_descricao, p_ul_indid, p_ul_movid, true, p_ul_tipo, p_ul_valor);
    UPDATE dbo.spoindividuos SET ind_ulsaldo = coalesce(ind_ulsaldo, 0) + coalesce(p_ul_valor, 0) WHERE ind_id = p_ul_indid;
    RETURN NEXT v_id;
END $$;

CREATE FUNCTION dbo.spo_MAR_updateMarcacaoRecintos(p_hom_id uuid, p_hod_id uuid, p_hom_insid uuid, p_tipo int, p_estado boolean, p_status boolean, p_tecnico uuid, p_recinto uuid, p_data_ini timestamp, p_data_fim timestamp, p_observacoes text, p_frequencias text, p_masculinos int, p_femininos int, p_hod_doccdeid uuid, p_hod_doccentro text, p_hod_doccodtd text, p_hod_docempid int, p_hod_docnumero int, p_emite_abatimento boolean, p_iduser uuid) RETURNS TABLE("result" int, "hod_doccdeid" uuid, "hod_doccentro" text, "hod_doccodtd" text, "hod_docempid" int, "hod_docnumero" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE n int;
BEGIN
    -- Changes the bookings of a master (by HOM_ID, or the ones of enrolment HOM_INSID), or one detail (HOD_ID):
    -- state (TIPO), times, space, professional, notes, and the document that paid them. RESULT 1 when a row changed.
    UPDATE dbo.spohorarios_detalhe d SET
        hod_status = CASE WHEN p_tipo IN (3, 4, 5) THEN false ELSE coalesce(p_status, d.hod_status) END,
        hod_indid = coalesce(p_tecnico, d.hod_indid), hod_recid = coalesce(p_recinto, d.hod_recid),
        hod_dataini = coalesce(p_data_ini, d.hod_dataini), hod_datafim = coalesce(p_data_fim, d.hod_datafim),
        hod_horaini = coalesce(to_char(p_data_ini, 'HH24:MI'), d.hod_horaini), hod_horafim = coalesce(to_char(p_data_fim, 'HH24:MI'), d.hod_horafim),
        hod_obs = coalesce(p_observacoes, d.hod_obs), hod_opmodified = p_iduser, hod_dtmodified = now()
    FROM dbo.spohorarios_master m
    WHERE m.hom_id = d.hod_homid
      AND ((p_hod_id IS NOT NULL AND d.hod_id = p_hod_id) OR (p_hod_id IS NULL AND p_hom_id IS NOT NULL AND m.hom_id = p_hom_id)
           OR (p_hod_id IS NULL AND p_hom_id IS NULL AND m.hom_insid = p_hom_insid));
    GET DIAGNOSTICS n = ROW_COUNT;
    IF p_tipo IN (3, 4, 5) THEN
        UPDATE dbo.spohorarios_master m SET hom_status = false, hom_opmodified = p_iduser, hom_dtmodified = now()
        WHERE (p_hom_id IS NOT NULL AND m.hom_id = p_hom_id) OR (p_hom_id IS NULL AND p_hod_id IS NULL AND m.hom_insid = p_hom_insid);
    END IF;
    RETURN QUERY SELECT CASE WHEN n > 0 THEN 1 ELSE 0 END, p_hod_doccdeid, p_hod_doccentro, p_hod_doccodtd, p_hod_docempid, p_hod_docnumero;
END
$$;

CREATE FUNCTION dbo.spo_MAR_updateMarcacaoServicos(p_hod_id uuid, p_tipo int, p_estado boolean, p_status boolean, p_tecnico uuid, p_recinto uuid, p_data_ini timestamp, p_data_fim timestamp, p_observacoes text, p_iduser uuid, p_actualizatecnico boolean, p_actualizarecinto boolean) RETURNS TABLE("result" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE n int;
BEGIN
    -- Changes one service booking (detail HOD_ID): state TIPO 3-5 revokes/cancels it; times, and professional / space
    -- when asked to update them. RESULT 1 when the booking exists.
    UPDATE dbo.spohorarios_detalhe d SET
        hod_status = CASE WHEN p_tipo IN (3, 4, 5) THEN false ELSE coalesce(p_status, d.hod_status) END,
        hod_indid = CASE WHEN p_actualizatecnico THEN p_tecnico ELSE d.hod_indid END,
        hod_recid = CASE WHEN p_actualizarecinto THEN p_recinto ELSE d.hod_recid END,
        hod_dataini = coalesce(p_data_ini, d.hod_dataini), hod_datafim = coalesce(p_data_fim, d.hod_datafim),
        hod_horaini = coalesce(to_char(p_data_ini, 'HH24:MI'), d.hod_horaini), hod_horafim = coalesce(to_char(p_data_fim, 'HH24:MI'), d.hod_horafim),
        hod_obs = coalesce(p_observacoes, d.hod_obs), hod_opmodified = p_iduser, hod_dtmodified = now()
    WHERE d.hod_id = p_hod_id;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT CASE WHEN n > 0 THEN 1 ELSE 0 END;
END
$$;

CREATE FUNCTION dbo.spo_selectDocumentoMeiosPagamento(p_mpag_centro text, p_mpag_codtd text, p_mpag_empid int, p_mpag_numero int) RETURNS TABLE("mpag_id" uuid, "mpag_centro" text, "mpag_codtd" text, "mpag_empid" int, "mpag_numero" int, "mpag_mpid" int, "mpag_sigla" text, "mpag_mpnumero" text, "mpag_entidade" text, "mpag_data" timestamp, "mpag_valor" numeric, "mpag_opinsert" uuid, "mpag_dtinsert" timestamp, "mpag_opmodified" uuid, "mpag_dtmodified" timestamp, "mp_id" int, "mp_descricao" text, "mp_icone" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The means of payment of a document with their descriptions.
    RETURN QUERY SELECT NULL::uuid,
        (m.mpag_centro)::text,
        (m.mpag_codtd)::text,
        (m.mpag_empid)::int,
        (m.mpag_numero)::int,
        (m.mpag_mpid)::int,
        (m.mpag_sigla)::text,
        (m.mpag_mpnumero)::text,
        (m.mpag_entidade)::text,
        (m.mpag_data)::timestamp,
        (m.mpag_valor)::numeric,
        NULL::uuid,
        (m.mpag_dtinsert)::timestamp,
        NULL::uuid,
        (m.mpag_dtmodified)::timestamp,
        (mp.mp_id)::int,
        (mp.mp_descricao)::text,
        (mp.mp_icone)::text
    FROM dbo.spodocumentos_mpag m LEFT JOIN dbo.spomeiospagamento mp ON mp.mp_id = m.mpag_mpid
    WHERE m.mpag_empid = p_mpag_empid AND m.mpag_centro = p_mpag_centro AND m.mpag_codtd = p_mpag_codtd AND m.mpag_numero = p_mpag_numero
    ORDER BY m.mpag_id;
END $$;

CREATE FUNCTION dbo.spo_selectInscricaoHorario(p_ins_id uuid, p_tax_unidut text, p_dataini timestamp, p_datafim timestamp) RETURNS TABLE("descricao" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The timetables of an enrolment in force in [DATAINI, DATAFIM], one text line each ("Description - day hh:mm-hh:mm").
    RETURN QUERY SELECT m.hom_descricao || ' - ' || (ARRAY['Dom','Seg','Ter','Qua','Qui','Sex','Sab'])[d.hod_diasemana] || ' ' || d.hod_horaini || '-' || d.hod_horafim
    FROM dbo.spoinshorarios h JOIN dbo.spohorarios_master m ON m.hom_id = h.inh_homid JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
    WHERE h.inh_insid = p_ins_id AND d.hod_status IS NOT FALSE
      AND (p_datafim IS NULL OR h.inh_inicio IS NULL OR h.inh_inicio <= p_datafim) AND (p_dataini IS NULL OR h.inh_termino IS NULL OR h.inh_termino >= p_dataini)
    ORDER BY d.hod_diasemana, d.hod_horaini;
END
$$;

CREATE FUNCTION dbo.spo_updateInscricao(p_iduser uuid, p_ins_id uuid, p_ins_inicio timestamp, p_ins_termino timestamp, p_ins_ptindid uuid, p_caf_id int, p_ins_preco numeric, p_ins_descod int, p_ins_desperc numeric, p_ins_obs text, INOUT "alterada" boolean) LANGUAGE plpgsql AS $$
BEGIN
    -- Changes an enrolment's dates, trainer, price, discount and notes; alterada = it exists.
    UPDATE dbo.spoinscricoes SET ins_inicio = coalesce(p_ins_inicio, ins_inicio), ins_termino = coalesce(p_ins_termino, ins_termino),
        ins_ptindid = p_ins_ptindid, ins_cacifo = coalesce(p_caf_id, ins_cacifo), ins_preco = coalesce(p_ins_preco, ins_preco),
        ins_descod = p_ins_descod, ins_desperc = p_ins_desperc, ins_obs = coalesce(p_ins_obs, ins_obs),
        ins_opmodified = p_iduser, ins_dtmodified = localtimestamp
    WHERE ins_id = p_ins_id;
    alterada := FOUND;
END $$;

CREATE FUNCTION dbo.spo_selectBilIdentificadoresDocumento(p_cma_empid int, p_cma_centro text, p_cma_codtd text, p_cma_numero int, p_ins_ids text) RETURNS TABLE("bid_identificador" text, "bid_insid" uuid, "bid_qtacumulada" numeric, "tax_descricao" text, "valido_ate" timestamp, "bid_bevid" uuid, "tax_id" uuid, "ins_indid" uuid, "cma_empid" int, "cma_centro" text, "cma_codtd" text, "cma_numero" int, "bid_id" uuid, "bid_estado" smallint) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The tickets of the enrolments paid by a document (or of the listed enrolments).
    RETURN QUERY SELECT b.bid_identificador,
           b.bid_insid,
           b.bid_qtacumulada,
           t.tax_descricao,
           (coalesce(b.bid_dataevento, i.ins_termino))::timestamp,
           b.bid_bevid,
           t.tax_id,
           i.ins_indid,
           (p_cma_empid)::int,
           (p_cma_centro)::text,
           (p_cma_codtd)::text,
           (p_cma_numero)::int,
           b.bid_id,
           b.bid_estado
    FROM dbo.bilidentificadores b JOIN dbo.spoinscricoes i ON i.ins_id = b.bid_insid LEFT JOIN dbo.spotaxas t ON t.tax_id = i.ins_txpid
    WHERE b.bid_status IS NOT FALSE
      AND ((nullif(p_ins_ids, '') IS NOT NULL AND i.ins_id::text = ANY (string_to_array(replace(p_ins_ids, ' ', ''), ',')))
           OR (nullif(p_ins_ids, '') IS NULL AND EXISTS (SELECT 1 FROM dbo.spodocumentos_detalhe cd WHERE cd.cde_insid = i.ins_id
               AND cd.cde_empid = p_cma_empid AND cd.cde_centro = p_cma_centro AND cd.cde_codtd = p_cma_codtd AND cd.cde_numero = p_cma_numero)))
    ORDER BY b.bid_numero;
END
$$;

CREATE FUNCTION dbo.sposign_insertSignedContract(p_indid uuid, p_doctype text, p_docid text, p_docfile bytea, p_userid uuid, p_parq_cardio boolean, p_parq_peitocom boolean, p_parq_peitosem boolean, p_parq_equilibrio boolean, p_parq_ossos boolean, p_parq_pressao boolean, p_parq_outra boolean) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Keeps a signed document (contract, consent ...) of a member: the file in spoprodocumentos, named DOCTYPE_DOCID.pdf;
    -- a document signed already breaks the name's unique key. The PAR-Q answers have no column to go to.
    INSERT INTO dbo.spoprodocumentos (docu_id, docu_data, docu_nomeficheirocomextensao, docu_opinsert, docu_dtinsert, docu_opmodified, docu_dtmodified)
    VALUES (gen_random_uuid(), p_docfile, p_doctype || '_' || p_docid || '.pdf', p_userid, now(), p_userid, now());
END
$$;

CREATE FUNCTION dbo.sposign_selectSignedContract(p_docid text, p_doctype text, INOUT "docfile" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The signed document DOCTYPE/DOCID kept by sposign_insertSignedContract, as base64 text in DOCFILE; DOCID may also
    -- be the document's name as the service gives it, DOCID_DOCTYPE.PDF.
    SELECT encode(d.docu_data, 'base64') INTO docfile FROM dbo.spoprodocumentos d
    WHERE d.docu_nomeficheirocomextensao = p_doctype || '_' || regexp_replace(p_docid, '_' || p_doctype || '\.pdf$', '', 'i') || '.pdf' ORDER BY d.docu_dtinsert DESC LIMIT 1;
END
$$;

CREATE FUNCTION dbo.spo_assignIDCard(p_idutilizador uuid, p_ind_id uuid, p_car_oldnum text, p_car_chave text, p_car_codbarras text, p_car_dtinicio timestamp, p_car_dttermino timestamp, p_car_tipo text, p_car_cenid text, INOUT "car_numero" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- Gives the member a new card (type U unless given): the next card number, the member's earlier cards of that type
    -- go inactive; the number comes back in CAR_NUMERO.
    SELECT coalesce(max(c.car_numero), 0) + 1 INTO car_numero FROM dbo.spocartoes c;
    UPDATE dbo.spocartoes SET car_status = false, car_opmodified = p_idutilizador, car_dtmodified = now()
    WHERE car_indid = p_ind_id AND car_tipo = coalesce(p_car_tipo, 'U') AND car_status IS NOT FALSE;
    INSERT INTO dbo.spocartoes (car_indid, car_numero, car_chave, car_codbarras, car_dtinicio, car_dttermino, car_tipo, car_status, car_visnum,
        car_opinsert, car_dtinsert, car_opmodified, car_dtmodified)
    VALUES (p_ind_id, spo_assignIDCard.car_numero, nullif(p_car_chave, ''), nullif(p_car_codbarras, ''), p_car_dtinicio, p_car_dttermino,
        coalesce(p_car_tipo, 'U'), true, spo_assignIDCard.car_numero, p_idutilizador, now(), p_idutilizador, now());
END
$$;

CREATE FUNCTION dbo.spo_insertContacto(p_iduser uuid, p_tipocontacto text, p_idprospect uuid, p_datacontacto timestamp, p_formacontacto text, p_origemutente boolean, p_estadonovo int, p_pratdesp boolean, p_pratdesptempo int, p_pratdespforma text, p_disc text, p_dorid int, p_workflowid int, p_assunto text, p_notas text, p_agendacontacto boolean, p_agendadata timestamp, p_agendaforma text, p_iduserinsert uuid, p_dtinsert timestamp, INOUT "idcontacto" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- A contact (spocontactos) with a member (type I), an entity (E) or a prospect (else); its id comes back in IDCONTACTO.
    idcontacto := gen_random_uuid();
    INSERT INTO dbo.spocontactos (inf_id, inf_data, inf_formacontacto, inf_prpid, inf_indid, inf_entid, inf_origemutente, inf_assunto, inf_notas,
        inf_novoestado, inf_pratdesp, inf_pratdesptempo, inf_pratdespforma, inf_disc, inf_dorid, inf_wkfid, inf_marcaproximo, inf_formacomunicacao,
        inf_proximocontacto, inf_opinsert, inf_dtinsert, inf_opmodified, inf_dtmodified)
    VALUES (spo_insertContacto.idcontacto, coalesce(p_datacontacto, localtimestamp), p_formacontacto,
        CASE WHEN upper(p_tipocontacto) NOT IN ('I', 'E') THEN p_idprospect END, CASE WHEN upper(p_tipocontacto) = 'I' THEN p_idprospect END,
        CASE WHEN upper(p_tipocontacto) = 'E' THEN p_idprospect END, p_origemutente, p_assunto, p_notas, p_estadonovo, p_pratdesp, p_pratdesptempo,
        p_pratdespforma, p_disc, p_dorid, p_workflowid, p_agendacontacto, p_agendaforma, p_agendadata,
        coalesce(p_iduserinsert, p_iduser), coalesce(p_dtinsert, now()), p_iduser, now());
END
$$;

CREATE FUNCTION dbo.spo_selectInscricaoHorariosDetalhe(p_ins_id uuid, p_cen_id text, p_pro_id uuid, p_tax_id uuid, p_tax_unidut text, p_data timestamp, p_mov_disid int) RETURNS TABLE("tmp_id" int, "tmp_homid" uuid, "tmp_hodid" uuid, "tmp_homdescricao" text, "tmp_homevento" boolean, "tmp_pronivelhierarquia" int, "tmp_prohierarquia" uuid, "tmp_proid" uuid, "tmp_pronome" text, "tmp_cendescricao" text, "tmp_nxpsemana" smallint, "tmp_profissionalid" uuid, "tmp_profissional" text, "tmp_thor" text, "tmp_insh" boolean, "tmp_diasemana" smallint, "tmp_horaini" text, "tmp_horafim" text, "tmp_tolant" int, "tmp_toldep" int, "tmp_homlt" boolean, "tmp_taxid" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The weekly slots open to an enrolment on DATA (timetables of its centre and project), marking the ones the
    -- enrolment holds (TMP_INSH).
    RETURN QUERY SELECT row_number() OVER (ORDER BY d.hod_diasemana, d.hod_horaini)::int, m.hom_id, d.hod_id, m.hom_descricao, false, p.pro_nivelhierarquia::int,
           p.pro_hierarquia, p.pro_id, p.pro_nome, c.cen_descricao, m.hom_nxpsemana, pf.ind_id, pf.ind_nome, m.hom_thorid::text,
           EXISTS (SELECT 1 FROM dbo.spoinshorarios h WHERE h.inh_insid = p_ins_id AND h.inh_homid = m.hom_id AND (h.inh_termino IS NULL OR h.inh_termino >= coalesce(p_data, localtimestamp))),
           d.hod_diasemana, d.hod_horaini, d.hod_horafim, p.pro_tolant::int, p.pro_toldep::int, m.hom_thorid >= 4000, m.hom_taxid
    FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
    LEFT JOIN dbo.spocenproj cp ON cp.cpr_id = m.hom_cprid LEFT JOIN dbo.spoprojectos p ON p.pro_id = coalesce(d.hod_proid, cp.cpr_proid)
    LEFT JOIN dbo.spocentros c ON c.cen_id = coalesce(m.hom_cenid, cp.cpr_cenid) LEFT JOIN dbo.spoindividuos pf ON pf.ind_id = coalesce(d.hod_indid, m.hom_indid)
    WHERE m.hom_status IS NOT FALSE AND d.hod_status IS NOT FALSE AND m.hom_thorid >= 3000
      AND (p_cen_id IS NULL OR coalesce(m.hom_cenid, cp.cpr_cenid) = p_cen_id) AND (p_pro_id IS NULL OR p.pro_id = p_pro_id)
      AND (m.hom_taxid IS NULL OR p_tax_id IS NULL OR m.hom_taxid = p_tax_id)
      AND (p_data IS NULL OR ((m.hom_inicio IS NULL OR m.hom_inicio::date <= p_data::date) AND (m.hom_termino IS NULL OR m.hom_termino::date >= p_data::date)));
END
$$;

CREATE FUNCTION dbo.spo_insertProspect(p_iduser uuid, p_idcentro text, p_consultor uuid, p_nome text, p_sexo text, p_datanasc timestamp, p_telemovel1 text, p_telemovel2 text, p_facebookid bigint, p_email1 text, p_email2 text, p_formaentrada int, p_promocao uuid, p_redesocial text, p_refindpro uuid, p_refindind uuid, p_refentpro uuid, p_refentent uuid, p_entidade text, p_entidadenif text, p_pratdesp boolean, p_pratdesptempo int, p_pratdespforma text, p_disc text, p_dorid int, p_estado int, p_ultcontacto timestamp, p_marcaproximo boolean, p_formacomunicacao text, p_proximocontacto timestamp, p_notas text, p_pais text, p_ncont text, p_uri text, p_utm_source text, p_utm_medium text, p_utm_campaign text, p_utm_term text, p_utm_content text, INOUT "idprospect" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_id uuid := gen_random_uuid();
BEGIN
    -- A new prospect (spoprospectind) with its contact details; its id comes back in IDPROSPECT.
    INSERT INTO dbo.spoprospectind (prp_id, prp_nome, prp_sexo, prp_dtnasc, prp_telemovel1, prp_telemovel2, prp_facebookid, prp_email, prp_email1,
        prp_refindind, prp_disc, prp_dorid, prp_pais, prp_ncont, prp_explicacao, prp_anonimo, prp_ordem, prp_opinsert, prp_dtinsert, prp_opmodified, prp_dtmodified)
    VALUES (v_id, p_nome, p_sexo, p_datanasc, p_telemovel1, p_telemovel2, p_facebookid::text, p_email1, p_email2,
        coalesce(p_refindind::text, p_refindpro::text), p_disc, p_dorid, p_pais, p_ncont, p_notas, 0, 0, p_iduser, now(), p_iduser, now());
    idprospect := v_id::text;
END
$$;

CREATE FUNCTION dbo.spo_selectInscricaoHorariosDetalheTodos(p_ins_id uuid, p_cen_id text, p_pro_id uuid, p_tax_id uuid, p_tax_unidut text, p_dataini timestamp, p_datafim timestamp) RETURNS TABLE("tmp_id" int, "tmp_insid" uuid, "tmp_homid" uuid, "tmp_hodid" uuid, "tmp_homdescricao" text, "tmp_homevento" boolean, "tmp_controlovagas" boolean, "tmp_hor_maxinsc" int, "tmp_hor_insc_ea" int, "tmp_hor_overbooking" int, "tmp_lotcheckin" int, "tmp_pronivelhierarquia" int, "tmp_prohierarquia" uuid, "tmp_proid" uuid, "tmp_pronome" text, "tmp_procor" text, "tmp_cenid" text, "tmp_cendescricao" text, "tmp_nxpsemana" smallint, "tmp_profissionalid" uuid, "tmp_profissional" text, "tmp_thor" int, "tmp_apaga" boolean, "tmp_insh" boolean, "tmp_diasemana" smallint, "tmp_dataini" timestamp, "tmp_datafim" timestamp, "tmp_horaini" text, "tmp_horafim" text, "tmp_tolant" int, "tmp_toldep" int, "tmp_homlt" boolean, "tmp_taxid" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- As spo_selectInscricaoHorariosDetalhe over [DATAINI, DATAFIM], with places and the timetable's own period.
    RETURN QUERY SELECT (row_number() OVER (ORDER BY d.hod_diasemana, d.hod_horaini))::int,
           (p_ins_id)::uuid,
           (m.hom_id)::uuid,
           (d.hod_id)::uuid,
           (m.hom_descricao)::text,
           (false)::boolean,
           (m.hom_controlovagas)::boolean,
           (m.hom_maxinsc)::int,
           (m.hom_insc_ea)::int,
           (m.hom_overbooking)::int,
           (d.hod_lotcheckin)::int,
           (p.pro_nivelhierarquia)::int,
           (p.pro_hierarquia)::uuid,
           (p.pro_id)::uuid,
           (p.pro_nome)::text,
           (p.pro_cor)::text,
           (c.cen_id)::text,
           (c.cen_descricao)::text,
           (m.hom_nxpsemana)::smallint,
           (pf.ind_id)::uuid,
           (pf.ind_nome)::text,
           (m.hom_thorid)::int,
           (false)::boolean,
           (EXISTS (SELECT 1 FROM dbo.spoinshorarios h WHERE h.inh_insid = p_ins_id AND h.inh_homid = m.hom_id))::boolean,
           (d.hod_diasemana)::smallint,
           (m.hom_inicio)::timestamp,
           (m.hom_termino)::timestamp,
           (d.hod_horaini)::text,
           (d.hod_horafim)::text,
           (p.pro_tolant)::int,
           (p.pro_toldep)::int,
           (m.hom_thorid >= 4000)::boolean,
           (m.hom_taxid)::uuid
    FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
    LEFT JOIN dbo.spocenproj cp ON cp.cpr_id = m.hom_cprid LEFT JOIN dbo.spoprojectos p ON p.pro_id = coalesce(d.hod_proid, cp.cpr_proid)
    LEFT JOIN dbo.spocentros c ON c.cen_id = coalesce(m.hom_cenid, cp.cpr_cenid) LEFT JOIN dbo.spoindividuos pf ON pf.ind_id = coalesce(d.hod_indid, m.hom_indid)
    WHERE m.hom_status IS NOT FALSE AND d.hod_status IS NOT FALSE AND m.hom_thorid >= 3000
      AND (p_cen_id IS NULL OR coalesce(m.hom_cenid, cp.cpr_cenid) = p_cen_id) AND (p_pro_id IS NULL OR p.pro_id = p_pro_id)
      AND (m.hom_taxid IS NULL OR p_tax_id IS NULL OR m.hom_taxid = p_tax_id)
      AND (p_datafim IS NULL OR m.hom_inicio IS NULL OR m.hom_inicio::date <= p_datafim::date)
      AND (p_dataini IS NULL OR m.hom_termino IS NULL OR m.hom_termino::date >= p_dataini::date);
END
$$;

CREATE FUNCTION dbo.spo_deleteCACheckin(p_iduser uuid, p_mov_id uuid, p_ins_id uuid, p_mov_data timestamp, p_mov_checkin smallint, p_mov_dmsgcod text, p_mov_sentido text) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Undoes a check-in: the movement goes inactive and a session it consumed goes back to the enrolment.
    UPDATE dbo.spoinscricoes i SET ins_qtconsumida = greatest(coalesce(i.ins_qtconsumida, 0) - 1, 0)
    FROM dbo.spotaxas t, dbo.spomovime mv
    WHERE i.ins_id = coalesce(p_ins_id, mv.mov_insid) AND mv.mov_id = p_mov_id AND mv.mov_status IS NOT FALSE AND coalesce(mv.mov_checkin, 1) = 1
      AND t.tax_id = i.ins_txpid AND (t.tax_acumulasessoes OR upper(t.tax_unidmed) IN ('SENHAS', 'SENHASSESSOES'));
    UPDATE dbo.spomovime SET mov_status = false, mov_dmsgcod = coalesce(p_mov_dmsgcod, mov_dmsgcod), mov_opmodified = p_iduser, mov_dtmodified = now()
    WHERE mov_id = p_mov_id;
END
$$;

CREATE FUNCTION dbo.spo_insertIndividuoCheckin(p_ins_id uuid, p_mov_carnumero int, p_mov_indid uuid, p_mov_data timestamp, p_mov_dmsgcod text, p_mov_scaidentity int, p_mov_disid int, p_mov_sentido text, p_mov_cenid text, p_mov_cprid uuid, p_mov_homid uuid, p_mov_hodid uuid, p_mov_duracao int, p_mov_profid uuid, p_mov_manual boolean, p_mov_emdivida numeric, p_mov_sesssaldo numeric, p_mov_sessconsumo numeric, p_mov_ulsaldo numeric, p_mov_ulconsumo numeric, p_mov_ponsaldo int, p_mov_ponconsumo int, p_mov_sdd boolean, p_mov_empresa boolean, p_mov_motivo text, p_mov_msgdisid int, p_mov_opinsert uuid, p_tax_unidut text, p_tax_confirmapro boolean, p_selfservice boolean, p_mov_regonline smallint, p_mov_id uuid, p_dtconfchk timestamp) RETURNS TABLE("result" int, "mov_id" uuid, "dtconfchk" timestamp) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_id uuid := coalesce(p_mov_id, gen_random_uuid());
BEGIN
    -- Records a member's entry (spomovime): a reservation (check-in state 2) when made online for a later time, else a
    -- check-in (1); the enrolment's consumed sessions grow by one for session-counted taxes, and the member's and the
    -- enrolment's last visit move to it. MOV_ID and DTCONFCHK come back as columns of the row: the
    -- movement and, for a self-service reservation, the time its presence is to be confirmed.
    INSERT INTO dbo.spomovime (mov_id, mov_status, mov_carnumero, mov_indid, mov_insid, mov_data, mov_dmsgcod, mov_scaidentity, mov_disid, mov_sentido,
        mov_cenid, mov_cprid, mov_homid, mov_hodid, mov_checkin, mov_regonline, mov_duracao, mov_profid, mov_manual, mov_emdivida, mov_sesssaldo,
        mov_sessconsumo, mov_ulsaldo, mov_ulconsumo, mov_ponsaldo, mov_ponconsumo, mov_sdd, mov_empresa, mov_motivo, mov_msgdisid,
        mov_opinsert, mov_dtinsert, mov_opmodified, mov_dtmodified)
    VALUES (v_id, true, p_mov_carnumero, p_mov_indid, p_ins_id, coalesce(p_mov_data, localtimestamp), p_mov_dmsgcod, p_mov_scaidentity, p_mov_disid, p_mov_sentido,
        p_mov_cenid, p_mov_cprid, p_mov_homid, p_mov_hodid, CASE WHEN p_selfservice AND p_mov_data > localtimestamp THEN 2 ELSE 1 END, p_mov_regonline,
        p_mov_duracao, p_mov_profid, p_mov_manual, p_mov_emdivida, p_mov_sesssaldo, p_mov_sessconsumo, p_mov_ulsaldo, p_mov_ulconsumo, p_mov_ponsaldo,
        p_mov_ponconsumo, p_mov_sdd, p_mov_empresa, p_mov_motivo, p_mov_msgdisid, p_mov_opinsert, now(), p_mov_opinsert, now());
    UPDATE dbo.spoinscricoes i SET ins_ultvisita = coalesce(p_mov_data, localtimestamp),
        ins_qtconsumida = coalesce(i.ins_qtconsumida, 0) + CASE WHEN t.tax_acumulasessoes OR upper(t.tax_unidmed) IN ('SENHAS', 'SENHASSESSOES') THEN 1 ELSE 0 END
    FROM dbo.spotaxas t WHERE i.ins_id = p_ins_id AND t.tax_id = i.ins_txpid;
    UPDATE dbo.spoindividuos SET ind_ultvisita = coalesce(p_mov_data, localtimestamp) WHERE ind_id = p_mov_indid;
    RETURN QUERY SELECT 0, v_id, CASE WHEN p_selfservice AND p_mov_data > localtimestamp THEN p_mov_data END;
END
$$;

CREATE FUNCTION dbo.spo_updateIndividuoReservaCheckin(p_iduser uuid, p_mov_id uuid) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Turns a reservation (check-in state 2) into a check-in (1).
    UPDATE dbo.spomovime SET mov_checkin = 1, mov_opmodified = p_iduser, mov_dtmodified = now() WHERE mov_id = p_mov_id;
END
$$;

CREATE FUNCTION dbo.spo_selectDividasEntidade(p_responsabilidades boolean, p_entid uuid, p_dataapuramento timestamp, p_datadividas timestamp, p_cprcenid text, p_proid uuid, p_insid uuid, p_considerardocs boolean, p_ignoraselect boolean, p_datasimulacao timestamp, p_valortotalemdivida numeric) RETURNS TABLE("ent_nome" text, "ent_sigla" text, "ent_pais" text, "ent_ncont" text, "ind_nome" text, "ind_nomecartao" text, "ind_pais" text, "ind_ncont" text, "ins_id" uuid, "ins_indid" uuid, "ins_entid" uuid, "ins_cprid" uuid, "ins_txpid" uuid, "ins_prmid" uuid, "ins_tipo" text, "ins_inicio" timestamp, "ins_termino" timestamp, "ins_preco" numeric, "ins_quant" numeric, "ins_descod" int, "ins_desperc" numeric, "ins_desfamcod" int, "ins_desfamperc" numeric, "ins_desprocod1" int, "ins_desproperc1" numeric, "ins_despronper1" smallint, "ins_despropon1" int, "ins_desprocod2" int, "ins_desproperc2" numeric, "ins_despronper2" smallint, "ins_despropon2" int, "ins_desprocod3" int, "ins_desproperc3" numeric, "ins_despronper3" smallint, "ins_despropon3" int, "ins_desprocod4" int, "ins_desproperc4" numeric, "ins_despronper4" smallint, "ins_despropon4" int, "ins_desprocod5" int, "ins_desproperc5" numeric, "ins_despronper5" smallint, "ins_despropon5" int, "ins_desprocod6" int, "ins_desproperc6" numeric, "ins_despronper6" smallint, "ins_despropon6" int, "ins_ivacod" int, "ins_ivaperc" numeric, "ins_japago" numeric, "ins_qtacumulada" numeric, "ins_qtconsumida" numeric, "ins_dataultdeb" timestamp, "ins_ptindid" uuid, "ins_ultvisita" timestamp, "ins_respindid" uuid, "ins_respentid" uuid, "ins_refid" uuid, "ins_tsusid" int, "ins_docempid" int, "ins_doccentro" text, "ins_doccodtd" text, "ins_docnumero" int, "ins_nperiodos" numeric, "ins_npagam" int, "ins_pago" smallint, "ins_jarenovou" smallint, "ins_renovoude" uuid, "ins_jacancelou" boolean, "ins_cancelarem" timestamp, "ins_opcancelamento" uuid, "ins_dtcancelamento" timestamp, "ins_mpid" int, "ins_obs" text, "ins_refsdd" text, "ins_dtinsert" timestamp, "cpr_cenid" text, "cpr_cfgpropinicio" boolean, "cpr_cfgpropinicioforma" text, "cpr_cfgpropiniciodia1" smallint, "cpr_cfgpropiniciodia1p" numeric, "cpr_cfgpropiniciodia2" smallint, "cpr_cfgpropiniciodia2p" numeric, "cpr_cfgpropiniciodia3" smallint, "cpr_cfgpropiniciodia3p" numeric, "cpr_cfgpropiniciodia4" smallint, "cpr_cfgpropiniciodia4p" numeric, "cpr_cfgpropfim" boolean, "cpr_cfgpropfimforma" text, "cpr_cfgpropfimdia1" smallint, "cpr_cfgpropfimdia1p" numeric, "cpr_cfgpropfimdia2" smallint, "cpr_cfgpropfimdia2p" numeric, "cpr_cfgpropfimdia3" smallint, "cpr_cfgpropfimdia3p" numeric, "cpr_cfgpropfimdia4" smallint, "cpr_cfgpropfimdia4p" numeric, "cpr_descppnper1" smallint, "cpr_descppnper1p" numeric, "cpr_descppnper2" smallint, "cpr_descppnper2p" numeric, "cpr_descppnper3" smallint, "cpr_descppnper3p" numeric, "pro_tipo" text, "tax_descricao" text, "tax_multa" boolean, "tax_propinicio" boolean, "tax_propfim" boolean, "tax_suspensoes" boolean, "tax_descfam" boolean, "tax_descqt" boolean, "tax_tipo" text, "tax_unidmed" text, "tax_unidmedren" text, "tax_acumulasessoes" boolean, "tax_diasvalidade" int, "tax_ndias" int, "tax_renovacao" boolean, "tax_renaut" boolean, "tax_renovapara" uuid, "tax_quant" numeric, "tax_preco" numeric, "tax_ivacod" int, "tax_perciva" numeric, "tax_pontosins" int, "tax_pontosper" int, "tax_pontosren" int, "tax_protemp" text, "tax_nxpsemanahor" smallint, "tax_nxpsemana" smallint, "tax_nxpmes" smallint, "tax_promid" uuid, "tax_prominicio" timestamp, "tax_promtermino" timestamp, "tax_terceiro" boolean, "tax_fixos" boolean, "tax_per01" numeric, "tax_val01" numeric, "tax_qtpost01" numeric, "tax_valpost01" numeric, "tax_fixo01" smallint, "tax_des01" text, "tax_per02" numeric, "tax_val02" numeric, "tax_qtpost02" numeric, "tax_valpost02" numeric, "tax_fixo02" smallint, "tax_des02" text, "tax_per03" numeric, "tax_val03" numeric, "tax_qtpost03" numeric, "tax_valpost03" numeric, "tax_fixo03" smallint, "tax_des03" text, "tax_per04" numeric, "tax_val04" numeric, "tax_qtpost04" numeric, "tax_valpost04" numeric, "tax_fixo04" smallint, "tax_des04" text, "tax_per05" numeric, "tax_val05" numeric, "tax_qtpost05" numeric, "tax_valpost05" numeric, "tax_fixo05" smallint, "tax_des05" text, "tax_per06" numeric, "tax_val06" numeric, "tax_qtpost06" numeric, "tax_valpost06" numeric, "tax_fixo06" smallint, "tax_des06" text, "tax_per07" numeric, "tax_val07" numeric, "tax_qtpost07" numeric, "tax_valpost07" numeric, "tax_fixo07" smallint, "tax_des07" text, "tax_per08" numeric, "tax_val08" numeric, "tax_qtpost08" numeric, "tax_valpost08" numeric, "tax_fixo08" smallint, "tax_des08" text, "tax_per09" numeric, "tax_val09" numeric, "tax_qtpost09" numeric, "tax_valpost09" numeric, "tax_fixo09" smallint, "tax_des09" text, "tax_per10" numeric, "tax_val10" numeric, "tax_qtpost10" numeric, "tax_valpost10" numeric, "tax_fixo10" smallint, "tax_des10" text, "tax_per11" numeric, "tax_val11" numeric, "tax_qtpost11" numeric, "tax_valpost11" numeric, "tax_fixo11" smallint, "tax_des11" text, "tax_per12" numeric, "tax_val12" numeric, "tax_qtpost12" numeric, "tax_valpost12" numeric, "tax_fixo12" smallint, "tax_des12" text, "tax_cobra13mes" boolean, "tax_valor13mes" numeric, "tax_sem13apartirde" smallint, "tax_ulvalorminimo" numeric, "tax_ulvalorinc" numeric, "tax_ulconsumomin" numeric, "tax_unidut" text, "cen_descacumulaveis" boolean, "cen_descforma" text, "cen_cfgmulta" boolean, "cen_cfgmultatipo" text, "cen_cfgmultaforma" text, "cen_cfgmultavp1" numeric, "cen_cfgmultavp2" numeric, "cen_cfgmultavp3" numeric, "cen_cfgmultavp4" numeric, "cen_cfgmultavp5" numeric, "cen_cfgmultadia" smallint, "cen_cfgmultadia1" smallint, "cen_cfgmultadia2" smallint, "cen_cfgmultadia3" smallint, "cen_cfgmultadia4" smallint, "cen_cfgmultaquoforma" text, "cen_cfgmultaquovp" numeric, "cen_cfgmultaquodia" smallint, "cen_cfgmultaadiar" boolean, "nlinha" int, "iniciodivida" timestamp, "terminodivida" timestamp, "quantidadedivida" double precision, "descontounitario" numeric, "unitariocomdesconto" numeric, "obrigatorio" boolean, "emulta" boolean, "e13" boolean, "fiminscricao" boolean, "pararenovar" boolean, "existenabd" boolean, "valoremdivida" numeric, "acobrarem" timestamp, "descricaoposteriores" text, "valortotalemdivida" numeric) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    RETURN QUERY
    SELECT b.ent_nome, b.ent_sigla, b.ent_pais, b.ent_ncont, b.ind_nome, b.ind_nomecartao, b.ind_pais, b.ind_ncont, b.ins_id, b.ins_indid, b.ins_entid, (b.l).*, b.valortotalemdivida
    FROM dbo.spo_dividas_base(NULL::uuid, p_entid, p_responsabilidades, p_datadividas, p_cprcenid, p_proid, p_insid, p_considerardocs) b
    ORDER BY (b.l).nlinha;
END $$;

CREATE FUNCTION dbo.spo_selectProjectosHierarquiaAbaixoSemCentro(p_pro_id uuid, p_data timestamp, p_inactivos boolean) RETURNS TABLE("pro_id" uuid, "pro_nome" text, "pro_tipo" text, "pro_nivelhierarquia" smallint, "pro_hierarquia" uuid, "pro_logo" uuid, "pro_tolant" int, "pro_toldep" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- Project PRO_ID and every project below it at any depth, whatever the centre; inactive or ended ones only when asked.
    RETURN QUERY WITH RECURSIVE h AS (
        SELECT p.* FROM dbo.spoprojectos p WHERE p.pro_id = p_pro_id
        UNION ALL SELECT c.* FROM dbo.spoprojectos c JOIN h ON c.pro_hierarquia = h.pro_id AND c.pro_id <> h.pro_id)
    SELECT h.pro_id, h.pro_nome, h.pro_tipo, h.pro_nivelhierarquia, h.pro_hierarquia, h.pro_logo, h.pro_tolant::int, h.pro_toldep::int FROM h
    WHERE p_inactivos IS TRUE OR (h.pro_status IS NOT FALSE AND (p_data IS NULL OR h.pro_termino IS NULL OR h.pro_termino >= p_data))
    ORDER BY h.pro_nivelhierarquia, h.pro_nome;
END
$$;

CREATE FUNCTION dbo.spo_selectCentrosProjectosHorariosIntervaloIdades(p_cen_id text, p_pro_id uuid, p_data_inicio timestamp, p_umdia boolean, p_selfservice boolean, p_ind_id uuid, p_idademin int, p_idademax int) RETURNS TABLE("tipohori" int, "thor_descricao" text, "dia_semana" smallint, "horaini" text, "horafim" text, "pro_nome" text, "pro_sigla" text, "pro_link" text, "pro_logo" uuid, "pro_anexo" uuid, "pro_cor" text, "hor_nome" text, "hor_maxinsc" int, "hor_insc_ea" int, "hor_insc_es" int, "hor_overbooking" int, "hom_idademin" int, "hom_idademax" int, "hor_id" uuid, "hod_id" uuid, "pro_id" uuid, "ind_id" uuid, "rec_id" uuid, "hod_dtini" timestamp, "ind_nome" text, "rec_nome" text, "newhor" boolean, "althor" boolean, "dtinicio" timestamp, "dttermino" timestamp, "controlovagas" boolean, "hom_nxpsemana" smallint, "lotcheckin" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- As spo_selectCentrosProjectosHorarios, for an age range: the timetables whose age limits meet [IDADEMIN, IDADEMAX].
    RETURN QUERY SELECT b.tipohori, b.thor_descricao, b.dia_semana, b.horaini, b.horafim, b.pro_nome, b.pro_sigla, b.pro_link, b.pro_logo, b.pro_anexo, b.pro_cor, b.hor_nome, b.hor_maxinsc, b.hor_insc_ea, b.hor_insc_es, b.hor_overbooking, b.hom_idademin, b.hom_idademax,
        b.hor_id, b.hod_id, b.pro_id, b.ind_id, b.rec_id, b.hod_dtini, b.ind_nome, b.rec_nome, b.newhor, b.althor, b.dtinicio, b.dttermino, b.controlovagas, b.hom_nxpsemana, b.lotcheckin
    FROM dbo.spo_horarios_base(p_cen_id, p_pro_id, p_data_inicio, p_umdia, p_selfservice, coalesce(p_idademin, 0), coalesce(p_idademax, 999)) b;
END
$$;

CREATE FUNCTION dbo.spo_selectEncerramentos(p_cenid text, p_dataini timestamp, p_datafim timestamp, p_inactivos boolean) RETURNS TABLE("hom_id" uuid, "hod_id" uuid, "cen_id" text, "rec_id" uuid, "feriado" boolean, "nomeferiado" text, "data" timestamp, "horaini" text, "horafim" text, "hom_status" boolean, "hom_inicio" timestamp, "hom_termino" timestamp, "rec_nome" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The closures (timetables of type 1999) of a centre, or of its spaces, that meet [DATAINI, DATAFIM]: one row per
    -- closed slot (inactive ones too when asked).
    RETURN QUERY SELECT m.hom_id,
           d.hod_id,
           (m.hom_cenid)::text,
           (coalesce(d.hod_recid, m.hom_recid))::uuid,
           (d.hod_horaini IS NULL OR d.hod_horaini = '00:00')::boolean,
           (m.hom_descricao)::text,
           (coalesce(d.hod_dataini, m.hom_inicio))::timestamp,
           (d.hod_horaini)::text,
           (d.hod_horafim)::text,
           m.hom_status,
           m.hom_inicio,
           m.hom_termino,
           r.rec_nome
    FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
    LEFT JOIN dbo.sporecintos r ON r.rec_id = coalesce(d.hod_recid, m.hom_recid)
    WHERE m.hom_thorid = 1999 AND (p_cenid IS NULL OR m.hom_cenid = p_cenid) AND (p_inactivos IS TRUE OR m.hom_status IS NOT FALSE)
      AND (p_datafim IS NULL OR coalesce(d.hod_dataini, m.hom_inicio)::date <= p_datafim::date)
      AND (p_dataini IS NULL OR coalesce(d.hod_datafim, m.hom_termino, d.hod_dataini, m.hom_inicio)::date >= p_dataini::date)
    ORDER BY 7;
END
$$;

CREATE FUNCTION dbo.spo_WS_selectIndividuoHorariosCheckin(p_cen_id text, p_ind_id uuid, p_data timestamp) RETURNS TABLE("cen_id" text, "ins_id" uuid, "ins_sessoes_disponiveis" numeric, "ins_sessoes_validadata" timestamp, "cpr_id" uuid, "pro_id" uuid, "pro_nome" text, "pro_logo" uuid, "tax_id" uuid, "tax_pt" boolean, "tax_abatecheckin" boolean, "tax_tipo" text, "tax_unidmed" text, "tax_unidut" text, "hor_id" uuid, "hod_id" uuid, "hor_nome" text, "horaini" text, "horafim" text, "hor_duracao_media" int, "hor_lotcheckin" int, "hor_lotactual" int, "hor_ul" boolean, "hor_ul_valor" numeric, "hor_profid" uuid, "hor_profnome" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- For the web service: the slots of DATA the member may check into (those of spo_selectIndividuoHorariosCheckin with an
    -- enrolment), with sessions left and current occupancy.
    RETURN QUERY SELECT p_cen_id, x.tmp_insid, x.tmp_sessoes, x.tmp_valido_ate, x.tmp_cprid, x.tmp_proid, x.tmp_pronome, x.tmp_prologo, x.tmp_taxid,
           x.tmp_taxpt, x.tmp_abatecheckin, x.tmp_taxtipo, x.tmp_taxunidmed, x.tmp_taxunidut, x.tmp_homid, x.tmp_hodid, x.tmp_homdescricao, x.tmp_dahora,
           x.tmp_ahora, x.tmp_duracaomedia, x.tmp_lotcheckin, x.tmp_lotactual, x.tmp_ul, x.tmp_valorul, x.tmp_profissionalid, x.tmp_profissional
    FROM dbo.spo_selectIndividuoHorariosCheckin(p_cen_id, p_ind_id, p_data, true, false, NULL) x
    WHERE x.tmp_insid IS NOT NULL;
END
$$;

CREATE FUNCTION dbo.spo_selectProjectosSub(p_idprojpai uuid) RETURNS TABLE("parente" text, "pro_id" uuid, "pro_nome" text, "pro_sigla" text, "pro_objectivos" text, "pro_link" text, "tem_subprojectos" boolean, "pro_logo" uuid, "pro_anexo" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The active sub-projects directly under project IDPROJPAI (the top-level ones when none), with whether they have
    -- sub-projects of their own.
    RETURN QUERY SELECT pa.pro_nome, p.pro_id, p.pro_nome, p.pro_sigla, p.pro_objectivos, p.pro_link,
           EXISTS (SELECT 1 FROM dbo.spoprojectos s WHERE s.pro_hierarquia = p.pro_id AND s.pro_status IS NOT FALSE), p.pro_logo, p.pro_anexo
    FROM dbo.spoprojectos p LEFT JOIN dbo.spoprojectos pa ON pa.pro_id = p.pro_hierarquia
    WHERE p.pro_status IS NOT FALSE AND p.pro_id <> coalesce(p_idprojpai, '00000000-0000-0000-0000-000000000000')
      AND (CASE WHEN p_idprojpai IS NULL THEN p.pro_hierarquia IS NULL ELSE p.pro_hierarquia = p_idprojpai END)
    ORDER BY p.pro_nome;
END
$$;

CREATE FUNCTION dbo.spo_selectProjetoCentroTaxas(p_iduser uuid, p_cen_id text, p_pro_id uuid, p_data timestamp, p_tax_status boolean) RETURNS TABLE("tax_id" uuid, "tax_descricao" text, "tax_status" boolean, "tax_cprid" uuid, "tax_tipo" text, "tax_unidmed" text, "tax_quant" numeric, "tax_preco" numeric, "tax_unidut" text, "tax_pt" boolean, "tax_nxpsemana" smallint, "tax_nxpinscricao" smallint, "tax_nxpmes" smallint, "tax_nxpsemanahor" smallint, "tax_segmentos" text, "tax_ninscritos" int, "tax_dtmodified" timestamp, "tax_tipoutilizacao" smallint, "tax_terminada" boolean) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The taxes of a project at a centre (active ones, or of the given state), in force on DATA when given, with how
    -- many enrolments in force use each.
    RETURN QUERY SELECT t.tax_id,
           t.tax_descricao,
           t.tax_status,
           t.tax_cprid,
           t.tax_tipo,
           t.tax_unidmed,
           t.tax_quant,
           t.tax_preco,
           t.tax_unidut,
           t.tax_pt,
           t.tax_nxpsemana,
           t.tax_nxpinscricao,
           t.tax_nxpmes,
           t.tax_nxpsemanahor,
           (NULL)::text,
           ((SELECT count(*) FROM dbo.spoinscricoes i WHERE i.ins_txpid = t.tax_id AND i.ins_status IS NOT FALSE AND (i.ins_termino IS NULL OR i.ins_termino >= coalesce(p_data, localtimestamp))))::int,
           t.tax_dtmodified,
           t.tax_tipoutilizacao,
           (t.tax_termino IS NOT NULL AND t.tax_termino < coalesce(p_data, localtimestamp))::boolean
    FROM dbo.spotaxas t JOIN dbo.spocenproj cp ON cp.cpr_id = t.tax_cprid
    WHERE (p_cen_id IS NULL OR cp.cpr_cenid = p_cen_id) AND (p_pro_id IS NULL OR cp.cpr_proid = p_pro_id)
      AND (p_tax_status IS NULL OR coalesce(t.tax_status, true) = p_tax_status)
      AND (p_data IS NULL OR ((t.tax_inicio IS NULL OR t.tax_inicio <= p_data) AND (t.tax_termino IS NULL OR t.tax_termino >= p_data)))
    ORDER BY t.tax_descricao;
END
$$;

CREATE FUNCTION dbo.spo_deleteTaxa(p_iduser uuid, p_tax_id uuid, p_todas boolean) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Removes a tax (TODAS: also the taxes cloned from it); a tax that enrolments use is only made inactive.
    UPDATE dbo.spotaxas t SET tax_status = false, tax_opmodified = p_iduser, tax_dtmodified = now()
    WHERE (t.tax_id = p_tax_id OR (p_todas AND t.tax_clonepai = p_tax_id)) AND EXISTS (SELECT 1 FROM dbo.spoinscricoes i WHERE i.ins_txpid = t.tax_id);
    DELETE FROM dbo.spotaxas t
    WHERE (t.tax_id = p_tax_id OR (p_todas AND t.tax_clonepai = p_tax_id)) AND NOT EXISTS (SELECT 1 FROM dbo.spoinscricoes i WHERE i.ins_txpid = t.tax_id);
END
$$;

CREATE FUNCTION dbo.spo_WS_selectCentrosProjectosTaxas(p_cen_ids text, p_censsplitter text, p_pro_ids text, p_prossplitter text, p_tax_unidut text, p_selfservice boolean, p_get_children boolean, p_ind_id uuid) RETURNS TABLE("id" uuid, "parentid" uuid, "parent_descricao" text, "descricao" text, "hierarchy" int, "cen_id" text, "tax_preco" numeric, "tax_regras" text, "tax_idademin" int, "tax_idademax" int, "link" text, "podemarcar" boolean) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- For the web service: a tree of the listed centres' projects (listed ones, and sub-projects when GET_CHILDREN) and
    -- their active taxes (of unit of use TAX_UNIDUT when given): project rows, then tax rows under their project.
    RETURN QUERY
    SELECT p.pro_id, p.pro_hierarquia, pa.pro_nome, p.pro_nome, p.pro_nivelhierarquia::int, cp.cpr_cenid, NULL::numeric, NULL::text, NULL::int, NULL::int, p.pro_link, false
    FROM dbo.spocenproj cp JOIN dbo.spoprojectos p ON p.pro_id = cp.cpr_proid LEFT JOIN dbo.spoprojectos pa ON pa.pro_id = p.pro_hierarquia
    WHERE cp.cpr_status IS NOT FALSE AND p.pro_status IS NOT FALSE AND (p_selfservice IS NOT TRUE OR p.pro_selfservice IS NOT FALSE)
      AND (nullif(p_cen_ids, '') IS NULL OR cp.cpr_cenid = ANY (string_to_array(replace(p_cen_ids, ' ', ''), coalesce(nullif(p_censsplitter, ''), ','))))
      AND (nullif(p_pro_ids, '') IS NULL OR p.pro_id::text = ANY (string_to_array(replace(p_pro_ids, ' ', ''), coalesce(nullif(p_prossplitter, ''), ',')))
           OR (p_get_children IS TRUE AND p.pro_hierarquia::text = ANY (string_to_array(replace(p_pro_ids, ' ', ''), coalesce(nullif(p_prossplitter, ''), ',')))))
    UNION ALL
    SELECT t.tax_id, p.pro_id, p.pro_nome, t.tax_descricao, coalesce(p.pro_nivelhierarquia, 0) + 1, cp.cpr_cenid, t.tax_preco, t.tax_regras, t.tax_idademin,
           t.tax_idademax, NULL::text, t.tax_selfservice IS NOT FALSE
    FROM dbo.spotaxas t JOIN dbo.spocenproj cp ON cp.cpr_id = t.tax_cprid JOIN dbo.spoprojectos p ON p.pro_id = cp.cpr_proid
    WHERE t.tax_status IS NOT FALSE AND (nullif(p_tax_unidut, '') IS NULL OR t.tax_unidut = p_tax_unidut)
      AND (p_selfservice IS NOT TRUE OR t.tax_selfservice IS NOT FALSE)
      AND (t.tax_inicio IS NULL OR t.tax_inicio <= localtimestamp) AND (t.tax_termino IS NULL OR t.tax_termino >= current_date)
      AND (nullif(p_cen_ids, '') IS NULL OR cp.cpr_cenid = ANY (string_to_array(replace(p_cen_ids, ' ', ''), coalesce(nullif(p_censsplitter, ''), ','))))
      AND (nullif(p_pro_ids, '') IS NULL OR p.pro_id::text = ANY (string_to_array(replace(p_pro_ids, ' ', ''), coalesce(nullif(p_prossplitter, ''), ',')))
           OR (p_get_children IS TRUE AND p.pro_hierarquia::text = ANY (string_to_array(replace(p_pro_ids, ' ', ''), coalesce(nullif(p_prossplitter, ''), ',')))));
END
$$;

CREATE FUNCTION dbo.spo_WS_selectProjectos(p_cen_ids text, p_censsplitter text, p_pro_ids text, p_prossplitter text, p_seg_id int, p_tipo text, p_get_children boolean, p_idade_anos int) RETURNS TABLE("id" text, "pai" text, "parentid" text, "cen_id" text, "cen_descricao" text, "pro_id" uuid, "cpr_id" uuid, "pro_nome" text, "pro_sigla" text, "pro_cor" text, "pro_objectivos" text, "pro_link" text, "pro_logo" uuid, "pro_anexo" uuid, "pro_nivelhierarquia" smallint, "pro_hierarquia" uuid, "cpr_inicio" timestamp, "cpr_termino" timestamp, "pro_temhorarios" boolean, "pro_podeinscrever" boolean) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- For the web service: the active projects at the listed centres (the listed projects, and their sub-projects when
    -- GET_CHILDREN), of a type when given, with whether they have class timetables.
    RETURN QUERY SELECT (cp.cpr_cenid || '_' || p.pro_id::text), (cp.cpr_cenid || '_' || coalesce(p.pro_hierarquia::text, '')),
           p.pro_hierarquia::text, cp.cpr_cenid, c.cen_descricao, p.pro_id, cp.cpr_id, p.pro_nome, p.pro_sigla, p.pro_cor, p.pro_objectivos, p.pro_link,
           p.pro_logo, p.pro_anexo, p.pro_nivelhierarquia, p.pro_hierarquia, cp.cpr_inicio, cp.cpr_termino,
           EXISTS (SELECT 1 FROM dbo.spohorarios_master m WHERE m.hom_cprid = cp.cpr_id AND m.hom_status IS NOT FALSE AND m.hom_thorid >= 3000),
           EXISTS (SELECT 1 FROM dbo.spotaxas t WHERE t.tax_cprid = cp.cpr_id AND t.tax_status IS NOT FALSE)
    FROM dbo.spocenproj cp JOIN dbo.spoprojectos p ON p.pro_id = cp.cpr_proid LEFT JOIN dbo.spocentros c ON c.cen_id = cp.cpr_cenid
    WHERE cp.cpr_status IS NOT FALSE AND p.pro_status IS NOT FALSE
      AND (nullif(p_cen_ids, '') IS NULL OR cp.cpr_cenid = ANY (string_to_array(replace(p_cen_ids, ' ', ''), coalesce(nullif(p_censsplitter, ''), ','))))
      AND (nullif(p_pro_ids, '') IS NULL OR p.pro_id::text = ANY (string_to_array(replace(p_pro_ids, ' ', ''), coalesce(nullif(p_prossplitter, ''), ',')))
           OR (p_get_children IS TRUE AND p.pro_hierarquia::text = ANY (string_to_array(replace(p_pro_ids, ' ', ''), coalesce(nullif(p_prossplitter, ''), ',')))))
      AND (nullif(p_tipo, '') IS NULL OR p.pro_tipo = p_tipo)
    ORDER BY p.pro_nivelhierarquia, p.pro_nome;
END
$$;

CREATE FUNCTION dbo.spo_WS_selectRecintosCentros(p_cen_ids text, p_censsplitter text, p_rec_id uuid, p_seg_id int, p_pro_id uuid) RETURNS TABLE("rec_ordem" int, "cpr_cenid" text, "cpr_id" uuid, "pro_id" uuid, "pro_hierarquia" uuid, "pro_nome" text, "id" uuid, "rec_id" uuid, "rec_nome" text, "rec_indfoto" uuid, "rec_recid" uuid, "parentid" uuid, "rec_lotacao" int, "rec_nivel" smallint, "rec_cenid" text, "rec_obs" text, "link" text, "podemarcar" boolean) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- For the web service: the active spaces of the listed centres (or the one space), with the centre-project they are
    -- booked through when PRO_ID is given.
    RETURN QUERY SELECT NULL::int, r.rec_cenid, cp.cpr_id, p.pro_id, p.pro_hierarquia, p.pro_nome, r.rec_id, r.rec_id, r.rec_nome, NULL::uuid, NULL::uuid,
           NULL::uuid, r.rec_lotacao, 0::smallint, r.rec_cenid, r.rec_obs, NULL::text, r.rec_selfservice IS NOT FALSE
    FROM dbo.sporecintos r LEFT JOIN dbo.spocenproj cp ON p_pro_id IS NOT NULL AND cp.cpr_cenid = r.rec_cenid AND cp.cpr_proid = p_pro_id
    LEFT JOIN dbo.spoprojectos p ON p.pro_id = cp.cpr_proid
    WHERE r.rec_status IS NOT FALSE AND (p_rec_id IS NULL OR r.rec_id = p_rec_id)
      AND (nullif(p_cen_ids, '') IS NULL OR r.rec_cenid = ANY (string_to_array(replace(p_cen_ids, ' ', ''), coalesce(nullif(p_censsplitter, ''), ','))))
    ORDER BY r.rec_nome;
END
$$;

CREATE FUNCTION dbo.spo_WS_selectCentros(p_cen_ids text, p_censsplitter text) RETURNS TABLE("cen_id" text, "cen_descricao" text, "cen_sigla" text, "cen_latitude" numeric, "cen_longitude" numeric, "cen_abertura" timestamp, "cen_esport" timestamp, "cen_encerra" timestamp, "cen_morada1" text, "cen_morada2" text, "cen_codpostal" text, "cen_email" text, "cen_email1" text, "cen_telefone1" text, "cen_telefone2" text, "cen_website" text, "cen_obs" text, "cp_localidade" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- For the web service: the active centres, or the listed ones (split by CENSSPLITTER), with their locality.
    RETURN QUERY SELECT c.cen_id,
           c.cen_descricao,
           c.cen_sigla,
           c.cen_latitude::numeric,
           c.cen_longitude::numeric,
           c.cen_abertura::timestamp,
           (NULL)::timestamp,
           c.cen_encerra::timestamp,
           c.cen_morada1,
           c.cen_morada2,
           c.cen_codpostal,
           c.cen_email,
           c.cen_email1,
           c.cen_telefone1,
           c.cen_telefone2,
           c.cen_website,
           c.cen_obs,
           cp.cp_localidade
    FROM dbo.spocentros c LEFT JOIN dbo.spocodpostal cp ON cp.cp_codigo = c.cen_codpostal
    WHERE c.cen_status IS NOT FALSE
      AND (nullif(p_cen_ids, '') IS NULL OR c.cen_id = ANY (string_to_array(replace(p_cen_ids, ' ', ''), coalesce(nullif(p_censsplitter, ''), ','))))
    ORDER BY c.cen_descricao;
END
$$;

CREATE FUNCTION dbo.spo_anonymizeIndividuos(p_ind_id uuid, p_userid uuid, p_tipoanon int) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Removes a member's personal data (name, contacts, addresses, ids, bank data, photo), keeping the record under
    -- anonymity type TIPOANON.
    UPDATE dbo.spoindividuos SET ind_nome = 'ANONIMO', ind_nomecartao = 'ANONIMO', ind_email = NULL, ind_email1 = NULL, ind_telemovel1 = NULL,
        ind_telemovel2 = NULL, ind_telurgencia = NULL, ind_morada1 = NULL, ind_morada2 = NULL, ind_codpostal = NULL, ind_ncont = NULL, ind_nib = NULL,
        ind_docnum = NULL, ind_dtnasc = NULL, ind_facebookid = NULL, ind_foto = NULL, ind_profissao = NULL, ind_msginterna = NULL,
        ind_anonimo = p_tipoanon, ind_opmodified = p_userid, ind_dtmodified = now()
    WHERE ind_id = p_ind_id;
END
$$;

CREATE FUNCTION dbo.spo_CHK_selectIndividuosHorario(p_hom_id uuid, p_data_inicio timestamp, p_hora_inicio text, p_useblank boolean) RETURNS TABLE("data_registo" timestamp, "hora_inicial" text, "alu_indid" uuid, "nome_aluno" text, "foto_aluno" uuid, "dias_ausencia" int, "nome_projecto" text, "id_professor" uuid, "nome_professor" text, "foto_professor" uuid, "lotacao" int, "ninscritos" int, "controlovagas" boolean, "id" uuid, "hom_id" uuid, "hom_indid" uuid, "hod_id" uuid, "mov_id" uuid, "mov_insid" uuid, "mov_checkin" smallint, "mov_dmsgcod" text, "mov_sentido" text, "mov_status" boolean, "mov_regonline" smallint, "mov_data" timestamp) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The attendance list of a timetable on a day: the members enrolled in it (by timetable or by its centre/project),
    -- each with that day's movement in the slot starting at HORA_INICIO (USEBLANK: also those without one).
    RETURN QUERY SELECT (mv.mov_data)::timestamp,
           (d.hod_horaini)::text,
           (a.ind_id)::uuid,
           (a.ind_nome)::text,
           (a.ind_foto)::uuid,
           ((p_data_inicio::date - coalesce(i.ins_ultvisita, i.ins_inicio)::date))::int,
           (p.pro_nome)::text,
           (pf.ind_id)::uuid,
           (pf.ind_nome)::text,
           (pf.ind_foto)::uuid,
           (coalesce(d.hod_lotcheckin, m.hom_maxinsc))::int,
           (m.hom_insc_ea)::int,
           (m.hom_controlovagas)::boolean,
           (coalesce(mv.mov_id, i.ins_id))::uuid,
           (m.hom_id)::uuid,
           (m.hom_indid)::uuid,
           (d.hod_id)::uuid,
           mv.mov_id,
           mv.mov_insid,
           mv.mov_checkin,
           mv.mov_dmsgcod,
           mv.mov_sentido,
           mv.mov_status,
           mv.mov_regonline,
           mv.mov_data
    FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
    LEFT JOIN dbo.spocenproj cp ON cp.cpr_id = m.hom_cprid
    LEFT JOIN dbo.spoprojectos p ON p.pro_id = coalesce(d.hod_proid, cp.cpr_proid)
    LEFT JOIN dbo.spoindividuos pf ON pf.ind_id = coalesce(d.hod_indid, m.hom_indid)
    JOIN dbo.spoinscricoes i ON i.ins_status IS NOT FALSE AND i.ins_jacancelou IS NOT TRUE
         AND i.ins_inicio::date <= p_data_inicio::date AND (i.ins_termino IS NULL OR i.ins_termino::date >= p_data_inicio::date)
         AND (EXISTS (SELECT 1 FROM dbo.spoinshorarios h WHERE h.inh_insid = i.ins_id AND h.inh_homid = m.hom_id
                      AND (h.inh_termino IS NULL OR h.inh_termino::date >= p_data_inicio::date)) OR i.ins_cprid = m.hom_cprid)
    JOIN dbo.spoindividuos a ON a.ind_id = i.ins_indid
    LEFT JOIN dbo.spomovime mv ON mv.mov_hodid = d.hod_id AND mv.mov_indid = a.ind_id AND mv.mov_data::date = p_data_inicio::date
    WHERE m.hom_id = p_hom_id AND d.hod_diasemana = extract(dow from p_data_inicio) + 1
      AND (p_hora_inicio IS NULL OR d.hod_horaini = p_hora_inicio) AND (p_useblank IS TRUE OR mv.mov_id IS NOT NULL)
    ORDER BY a.ind_nome;
END
$$;

-- The classes of spo_selectAulas and spo_selectAulasGrupo (not a function import).
CREATE FUNCTION dbo.spo_aulas_base(p_cen_id text, p_data timestamp, p_pro_id uuid, p_hom_id uuid, p_mapa_de_aulas boolean) RETURNS TABLE("hom_id" uuid, "hom_descricao" text, "hom_controlovagas" boolean, "hom_maxinsc" int, "hom_vagas" int, "hom_insc_ea" int, "hom_insc_es" int, "hom_nxpsemana" smallint, "hom_overbooking" int, "hod_diasemana" smallint, "hod_horaini" text, "hod_horafim" text, "hod_lotcheckin" int, "hod_lotcheckinonline" int, "hod_id" uuid, "ocupacao_atual" int, "hom_dtmodified" timestamp, "ind_nome" text, "ind_nomecartao" text, "pro_id" uuid, "pro_nome" text, "pro_logo" uuid, "pro_cor" text, "rec_id" uuid, "rec_nome" text, "hom_indid" uuid, "hom_cprid" uuid, "hom_recid" uuid, "hom_status" boolean, "hom_pacote" boolean, "hom_evento" boolean, "hom_thorid" int, "hom_inicio" timestamp, "hom_vitalicio" boolean, "hom_termino" timestamp, "hom_tolant" smallint, "hom_toldep" smallint, "hom_concluido" boolean, "hom_ntecnicos" smallint, "hom_selfservice" boolean, "hom_opinsert" uuid, "hom_dtinsert" timestamp, "hom_opmodified" uuid, "hom_idademin" int, "hom_idademax" int, "hom_leitores" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The classes (types 3000-3499) of a centre in the week from a day, of a project (or one timetable): one row per
    -- weekly slot of the timetables in force that week, which callers place by hod_diasemana, with the check-ins made
    -- for the timetable that week; MAPA_DE_AULAS lists every class of the centre, whatever the project.
    RETURN QUERY SELECT m.hom_id,
           m.hom_descricao,
           m.hom_controlovagas,
           m.hom_maxinsc,
           (coalesce(m.hom_vagas, m.hom_maxinsc - coalesce(m.hom_insc_ea, 0)))::int,
           m.hom_insc_ea,
           m.hom_insc_es,
           m.hom_nxpsemana,
           m.hom_overbooking,
           d.hod_diasemana,
           d.hod_horaini,
           d.hod_horafim,
           d.hod_lotcheckin,
           NULL::int,
           d.hod_id,
           ((SELECT count(*) FROM dbo.spomovime mv JOIN dbo.spohorarios_detalhe md ON md.hod_id = mv.mov_hodid WHERE md.hod_homid = m.hom_id
               AND mv.mov_data::date BETWEEN p_data::date AND p_data::date + 6 AND mv.mov_status IS NOT FALSE))::int,
           m.hom_dtmodified,
           pf.ind_nome,
           pf.ind_nomecartao,
           (p.pro_id)::uuid,
           p.pro_nome,
           p.pro_logo,
           p.pro_cor,
           (r.rec_id)::uuid,
           r.rec_nome,
           m.hom_indid,
           m.hom_cprid,
           m.hom_recid,
           m.hom_status,
           NULL::boolean,
           m.hom_evento,
           m.hom_thorid,
           m.hom_inicio,
           NULL::boolean,
           m.hom_termino,
           NULL::smallint,
           NULL::smallint,
           m.hom_concluido,
           NULL::smallint,
           m.hom_selfservice,
           m.hom_opinsert,
           m.hom_dtinsert,
           m.hom_opmodified,
           m.hom_idademin,
           m.hom_idademax,
           NULL::text
    FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
    LEFT JOIN dbo.spocenproj cp ON cp.cpr_id = m.hom_cprid
    LEFT JOIN dbo.spoprojectos p ON p.pro_id = coalesce(d.hod_proid, cp.cpr_proid)
    LEFT JOIN dbo.sporecintos r ON r.rec_id = coalesce(d.hod_recid, m.hom_recid)
    LEFT JOIN dbo.spoindividuos pf ON pf.ind_id = coalesce(d.hod_indid, m.hom_indid)
    WHERE m.hom_status IS NOT FALSE AND d.hod_status IS NOT FALSE AND m.hom_thorid BETWEEN 3000 AND 3499
      AND (p_cen_id IS NULL OR coalesce(m.hom_cenid, cp.cpr_cenid) = p_cen_id)
      AND (p_mapa_de_aulas IS TRUE OR p_pro_id IS NULL OR p.pro_id = p_pro_id OR p.pro_hierarquia = p_pro_id)
      AND (p_hom_id IS NULL OR m.hom_id = p_hom_id)
      AND (m.hom_inicio IS NULL OR m.hom_inicio::date <= p_data::date + 6) AND (m.hom_termino IS NULL OR m.hom_termino::date >= p_data::date)
    ORDER BY d.hod_horaini;
END
$$;

CREATE FUNCTION dbo.spo_selectAulas(p_cen_id text, p_data timestamp, p_pro_id uuid, p_hom_id uuid) RETURNS TABLE("hom_id" uuid, "hom_descricao" text, "hom_controlovagas" boolean, "hom_maxinsc" int, "hom_vagas" int, "hom_insc_ea" int, "hom_insc_es" int, "hom_nxpsemana" smallint, "hom_overbooking" int, "hod_diasemana" smallint, "hod_horaini" text, "hod_horafim" text, "hod_lotcheckin" int, "hod_lotcheckinonline" int, "hod_id" uuid, "ocupacao_atual" int, "hom_dtmodified" timestamp, "ind_nome" text, "ind_nomecartao" text, "pro_id" uuid, "pro_nome" text, "pro_logo" uuid, "pro_cor" text, "rec_id" uuid, "rec_nome" text, "hom_indid" uuid, "hom_cprid" uuid, "hom_recid" uuid, "hom_status" boolean, "hom_pacote" boolean, "hom_evento" boolean, "hom_thorid" int, "hom_inicio" timestamp, "hom_vitalicio" boolean, "hom_termino" timestamp, "hom_tolant" smallint, "hom_toldep" smallint, "hom_concluido" boolean, "hom_ntecnicos" smallint, "hom_selfservice" boolean, "hom_opinsert" uuid, "hom_dtinsert" timestamp, "hom_opmodified" uuid, "hom_idademin" int, "hom_idademax" int, "hom_leitores" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- A project gives its own classes only: its sub-projects are asked for by themselves.
    RETURN QUERY SELECT b.* FROM dbo.spo_aulas_base(p_cen_id, p_data, p_pro_id, p_hom_id, false) b WHERE p_pro_id IS NULL OR b.pro_id = p_pro_id;
END
$$;

CREATE FUNCTION dbo.spo_insertIndividuoInscricao(p_iduser uuid, p_ind_id uuid, p_ent_id uuid, p_cpr_id uuid, p_pro_nome text, p_tax_id uuid, p_tax_pontosins int, p_prm_id uuid, p_ins_tipo text, p_ins_inicio timestamp, p_ins_termino timestamp, p_ins_preco numeric, p_ins_quant numeric, p_ins_respindid uuid, p_ins_descod int, p_ins_desperc numeric, p_ins_desfamcod int, p_ins_desfamperc numeric, p_ins_desprocod1 int, p_ins_desproperc1 numeric, p_ins_despronper1 smallint, p_ins_despropon1 int, p_ins_desprocod2 int, p_ins_desproperc2 numeric, p_ins_despronper2 smallint, p_ins_despropon2 int, p_ins_desprocod3 int, p_ins_desproperc3 numeric, p_ins_despronper3 smallint, p_ins_despropon3 int, p_ins_desprocod4 int, p_ins_desproperc4 numeric, p_ins_despronper4 smallint, p_ins_despropon4 int, p_ins_desprocod5 int, p_ins_desproperc5 numeric, p_ins_despronper5 smallint, p_ins_despropon5 int, p_ins_desprocod6 int, p_ins_desproperc6 numeric, p_ins_despronper6 smallint, p_ins_despropon6 int, p_ins_ivacod int, p_ins_ivaperc numeric, p_ins_mpid int, p_ins_protemp text, p_ins_percemp numeric, p_ins_respentid uuid, p_ins_docempid int, p_ins_doccentro text, p_ins_doccodtd text, p_ins_docnumero int, p_valor_liquidado numeric, p_ins_dataultdeb timestamp, p_ins_ptindid uuid, p_ins_tsusid int, p_ins_susid uuid, p_ins_susinsid uuid, p_ins_nperiodos numeric, p_ins_npagam int, p_ins_pago smallint, p_ins_renovoude uuid, p_ins_obs text, p_ins_cacifo int, p_ins_transferencia boolean, p_ins_cobrador uuid, p_ind_dtnasc timestamp, p_processoautomatico boolean, p_ins_datatransferencia timestamp, p_ins_sddemissao smallint, p_ins_insid uuid, p_ind_socion int, p_ins_id uuid) RETURNS TABLE("retvalue" int, "ins_id" uuid, "ins_preco" numeric, "ins_quant" numeric, "ins_pago" smallint, "tax_id" uuid, "tax_descricao" text, "ind_socion" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
    v_ins uuid := coalesce(p_ins_id, gen_random_uuid());
    v_socio int;
BEGIN
    -- Stores the enrolment; its last debit, when not given, is the day before it starts (nothing billed yet). The
    -- member gets a member number when he has none and the fee gives one (not tax_naoatribuinsocio): the one passed
    -- in, else one past the highest. Out values: INS_ID and IND_SOCION (columns ins_id and ind_socion of the first row).
    INSERT INTO dbo.spoinscricoes (ins_id, ins_status, ins_japago, ins_qtacumulada, ins_qtconsumida, ins_opinsert, ins_dtinsert, ins_opmodified, ins_dtmodified, ins_tipo, ins_inicio, ins_termino, ins_preco, ins_quant, ins_respindid, ins_descod, ins_desperc, ins_desfamcod, ins_desfamperc, ins_desprocod1, ins_desproperc1, ins_despronper1, ins_despropon1, ins_desprocod2, ins_desproperc2, ins_despronper2, ins_despropon2, ins_desprocod3, ins_desproperc3, ins_despronper3, ins_despropon3, ins_desprocod4, ins_desproperc4, ins_despronper4, ins_despropon4, ins_desprocod5, ins_desproperc5, ins_despronper5, ins_despropon5, ins_desprocod6, ins_desproperc6, ins_despronper6, ins_despropon6, ins_ivacod, ins_ivaperc, ins_mpid, ins_respentid, ins_docempid, ins_doccentro, ins_doccodtd, ins_docnumero, ins_dataultdeb, ins_ptindid, ins_tsusid, ins_susid, ins_susinsid, ins_nperiodos, ins_npagam, ins_pago, ins_renovoude, ins_obs, ins_cacifo, ins_cobrador, ins_datatransferencia, ins_sddemissao, ins_insid, ins_indid, ins_entid, ins_cprid, ins_txpid, ins_prmid)
    VALUES (v_ins, true, coalesce(p_valor_liquidado, 0), 0, 0, p_iduser, localtimestamp, p_iduser, localtimestamp, p_ins_tipo, p_ins_inicio, p_ins_termino, p_ins_preco, p_ins_quant, p_ins_respindid, p_ins_descod, p_ins_desperc, p_ins_desfamcod, p_ins_desfamperc, p_ins_desprocod1, p_ins_desproperc1, p_ins_despronper1, p_ins_despropon1, p_ins_desprocod2, p_ins_desproperc2, p_ins_despronper2, p_ins_despropon2, p_ins_desprocod3, p_ins_desproperc3, p_ins_despronper3, p_ins_despropon3, p_ins_desprocod4, p_ins_desproperc4, p_ins_despronper4, p_ins_despropon4, p_ins_desprocod5, p_ins_desproperc5, p_ins_despronper5, p_ins_despropon5, p_ins_desprocod6, p_ins_desproperc6, p_ins_despronper6, p_ins_despropon6, p_ins_ivacod, p_ins_ivaperc, p_ins_mpid, p_ins_respentid, p_ins_docempid, p_ins_doccentro, p_ins_doccodtd, p_ins_docnumero, coalesce(p_ins_dataultdeb, p_ins_inicio - interval '1 day'), p_ins_ptindid, p_ins_tsusid, p_ins_susid, p_ins_susinsid, p_ins_nperiodos, p_ins_npagam, p_ins_pago, p_ins_renovoude, p_ins_obs, p_ins_cacifo, p_ins_cobrador, p_ins_datatransferencia, p_ins_sddemissao, p_ins_insid, p_ind_id, p_ent_id, p_cpr_id, p_tax_id, p_prm_id);
    SELECT i.ind_socion INTO v_socio FROM dbo.spoindividuos i WHERE i.ind_id = p_ind_id;
    IF p_ind_id IS NOT NULL AND v_socio IS NULL
       AND NOT coalesce((SELECT t.tax_naoatribuinsocio FROM dbo.spotaxas t WHERE t.tax_id = p_tax_id), false) THEN
        v_socio := coalesce(p_ind_socion, (SELECT coalesce(max(i.ind_socion), 0) + 1 FROM dbo.spoindividuos i));
        UPDATE dbo.spoindividuos SET ind_socion = v_socio, ind_dtmodified = localtimestamp, ind_opmodified = p_iduser WHERE ind_id = p_ind_id;
    END IF;
    RETURN QUERY SELECT 0, v_ins, p_ins_preco, p_ins_quant, p_ins_pago, t.tax_id, t.tax_descricao, v_socio
    FROM (SELECT 1) x LEFT JOIN dbo.spotaxas t ON t.tax_id = p_tax_id;
END $$;

CREATE FUNCTION dbo.spo_insertIndividuoInscricaoHorarios(p_iduser uuid, p_ins_id uuid, p_hom_id uuid, p_ins_inicio timestamp, p_ins_termino timestamp, p_ins_acbhid uuid) RETURNS TABLE("retvalue" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- Puts an enrolment in a timetable for its period and counts it there.
    INSERT INTO dbo.spoinshorarios (inh_id, inh_insid, inh_homid, inh_inicio, inh_termino, inh_acbhid, inh_opinsert, inh_dtinsert, inh_opmodified, inh_dtmodified)
    VALUES (gen_random_uuid(), p_ins_id, p_hom_id, p_ins_inicio, p_ins_termino, p_ins_acbhid, p_iduser, localtimestamp, p_iduser, localtimestamp);
    UPDATE dbo.spohorarios_master SET hom_insc_ea = coalesce(hom_insc_ea, 0) + 1 WHERE hom_id = p_hom_id;
    RETURN QUERY SELECT 0;
END $$;

CREATE FUNCTION dbo.spo_insertDocumentoAbatimento(p_iduser uuid, p_ind_id uuid, p_ent_id uuid, p_cpr_id uuid, p_pro_nome text, p_tax_id uuid, p_tax_pontosins int, p_prm_id uuid, p_ins_tipo text, p_ins_inicio timestamp, p_ins_termino timestamp, p_ins_preco numeric, p_ins_quant numeric, p_ins_respindid uuid, p_ins_descod int, p_ins_desperc numeric, p_ins_desfamcod int, p_ins_desfamperc numeric, p_ins_desprocod1 int, p_ins_desproperc1 numeric, p_ins_despronper1 smallint, p_ins_despropon1 int, p_ins_desprocod2 int, p_ins_desproperc2 numeric, p_ins_despronper2 smallint, p_ins_despropon2 int, p_ins_desprocod3 int, p_ins_desproperc3 numeric, p_ins_despronper3 smallint, p_ins_despropon3 int, p_ins_desprocod4 int, p_ins_desproperc4 numeric, p_ins_despronper4 smallint, p_ins_despropon4 int, p_ins_desprocod5 int, p_ins_desproperc5 numeric, p_ins_despronper5 smallint, p_ins_despropon5 int, p_ins_desprocod6 int, p_ins_desproperc6 numeric, p_ins_despronper6 smallint, p_ins_despropon6 int, p_ins_ivacod int, p_ins_ivaperc numeric, p_ins_mpid int, p_ins_sddemissao smallint, p_ins_cobrador uuid, p_tax_protemp text, p_ins_respentid uuid, p_ins_dataultdeb timestamp, p_ins_ptindid uuid, p_ins_tsusid int, p_ins_susid uuid, p_ins_susinsid uuid, p_ins_nperiodos numeric, p_ins_npagam int, p_ins_pago smallint, p_ins_obs text, p_processoautomatico boolean, p_ins_insid uuid, p_ins_id uuid) RETURNS TABLE("retvalue" int, "ins_id" uuid, "ins_preco" numeric, "ins_quant" numeric, "ins_pago" smallint, "tax_id" uuid, "tax_descricao" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
    v_ins uuid := coalesce(p_ins_id, gen_random_uuid());
    p_valor_liquidado numeric := 0;
BEGIN
    -- Stores a deduction (type S: suspension; B/C) as an enrolment tied to the suspension and to the enrolment
    -- it deducts from. Out value: INS_ID (column ins_id of the row).
    INSERT INTO dbo.spoinscricoes (ins_id, ins_status, ins_japago, ins_qtacumulada, ins_qtconsumida, ins_opinsert, ins_dtinsert, ins_opmodified, ins_dtmodified, ins_tipo, ins_inicio, ins_termino, ins_preco, ins_quant, ins_respindid, ins_descod, ins_desperc, ins_desfamcod, ins_desfamperc, ins_desprocod1, ins_desproperc1, ins_despronper1, ins_despropon1, ins_desprocod2, ins_desproperc2, ins_despronper2, ins_despropon2, ins_desprocod3, ins_desproperc3, ins_despronper3, ins_despropon3, ins_desprocod4, ins_desproperc4, ins_despronper4, ins_despropon4, ins_desprocod5, ins_desproperc5, ins_despronper5, ins_despropon5, ins_desprocod6, ins_desproperc6, ins_despronper6, ins_despropon6, ins_ivacod, ins_ivaperc, ins_mpid, ins_sddemissao, ins_cobrador, ins_respentid, ins_dataultdeb, ins_ptindid, ins_tsusid, ins_susid, ins_susinsid, ins_nperiodos, ins_npagam, ins_pago, ins_obs, ins_insid, ins_indid, ins_entid, ins_cprid, ins_txpid, ins_prmid)
    VALUES (v_ins, true, coalesce(p_valor_liquidado, 0), 0, 0, p_iduser, localtimestamp, p_iduser, localtimestamp, p_ins_tipo, p_ins_inicio, p_ins_termino, p_ins_preco, p_ins_quant, p_ins_respindid, p_ins_descod, p_ins_desperc, p_ins_desfamcod, p_ins_desfamperc, p_ins_desprocod1, p_ins_desproperc1, p_ins_despronper1, p_ins_despropon1, p_ins_desprocod2, p_ins_desproperc2, p_ins_despronper2, p_ins_despropon2, p_ins_desprocod3, p_ins_desproperc3, p_ins_despronper3, p_ins_despropon3, p_ins_desprocod4, p_ins_desproperc4, p_ins_despronper4, p_ins_despropon4, p_ins_desprocod5, p_ins_desproperc5, p_ins_despronper5, p_ins_despropon5, p_ins_desprocod6, p_ins_desproperc6, p_ins_despronper6, p_ins_despropon6, p_ins_ivacod, p_ins_ivaperc, p_ins_mpid, p_ins_sddemissao, p_ins_cobrador, p_ins_respentid, p_ins_dataultdeb, p_ins_ptindid, p_ins_tsusid, p_ins_susid, p_ins_susinsid, p_ins_nperiodos, p_ins_npagam, p_ins_pago, p_ins_obs, p_ins_insid, p_ind_id, p_ent_id, p_cpr_id, p_tax_id, p_prm_id);
    RETURN QUERY SELECT 0, v_ins, p_ins_preco, p_ins_quant, p_ins_pago, t.tax_id, t.tax_descricao
    FROM (SELECT 1) x LEFT JOIN dbo.spotaxas t ON t.tax_id = p_tax_id;
END $$;

CREATE FUNCTION dbo.spo_insertDocumentoDetalhe(p_cde_empid int, p_cde_centro text, p_cde_codtd text, p_cde_numero int, p_cde_nordem int, p_cde_insid uuid, p_cde_descricao text, p_cde_descricao2 text, p_cde_quant numeric, p_cde_punit numeric, p_cde_descod int, p_cde_desperc numeric, p_cde_desfamcod int, p_cde_desfamperc numeric, p_cde_desprocod int, p_cde_desproperc numeric, p_cde_valordesconto numeric, p_cde_desqtcod int, p_cde_desqtperc numeric, p_cde_valordescquant numeric, p_cde_valormulta numeric, p_cde_codti int, p_cde_perciva numeric, p_cde_obs text, p_cde_statusestorno boolean, p_cde_estempid int, p_cde_estcentro text, p_cde_estcodtd text, p_cde_estnumero int, p_cde_cdeid uuid, p_cde_nsessoes int, p_cde_e13 boolean, p_cde_reserveidrp int, p_cde_id uuid) RETURNS TABLE("cde_id" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
    v_id uuid := coalesce(p_cde_id, gen_random_uuid());
BEGIN
    -- Stores one line of a document and returns its id.
    INSERT INTO dbo.spodocumentos_detalhe (cde_id, cde_empid, cde_centro, cde_codtd, cde_numero, cde_nordem, cde_insid, cde_descricao,
        cde_descricao2, cde_quant, cde_punit, cde_descod, cde_desperc, cde_desfamcod, cde_desfamperc, cde_desprocod, cde_desproperc,
        cde_valordesconto, cde_desqtcod, cde_desqtperc, cde_valordescquant, cde_valormulta, cde_codti, cde_perciva, cde_obs,
        cde_estempid, cde_estcentro, cde_estcodtd, cde_estnumero, cde_cdeid, cde_nsessoes, cde_e13, cde_reserveidrp)
    VALUES (v_id, p_cde_empid, p_cde_centro, p_cde_codtd, p_cde_numero, p_cde_nordem, p_cde_insid, p_cde_descricao,
        p_cde_descricao2, p_cde_quant, p_cde_punit, p_cde_descod, p_cde_desperc, p_cde_desfamcod, p_cde_desfamperc, p_cde_desprocod, p_cde_desproperc,
        p_cde_valordesconto, p_cde_desqtcod, p_cde_desqtperc, p_cde_valordescquant, p_cde_valormulta, p_cde_codti, p_cde_perciva, p_cde_obs,
        p_cde_estempid, p_cde_estcentro, p_cde_estcodtd, p_cde_estnumero, p_cde_cdeid, p_cde_nsessoes, p_cde_e13, p_cde_reserveidrp);
    RETURN QUERY SELECT v_id;
END $$;

CREATE FUNCTION dbo.spo_insertDocumentoDetalheJustificacao(p_jus_cdeid uuid, p_jus_dtinicio timestamp, p_jus_dttermino timestamp, p_jus_anomes text, p_jus_anomesdif text, p_jus_quant numeric, p_jus_punit numeric, p_jus_descod int, p_jus_desperc numeric, p_jus_desfamcod int, p_jus_desfamperc numeric, p_jus_desprocod int, p_jus_desproperc numeric, p_jus_valordesconto numeric, p_jus_desqtcod int, p_jus_desqtperc numeric, p_jus_valordescquant numeric, p_jus_valormulta numeric, p_jus_codti int, p_jus_perciva numeric, p_tax_unidmed text, p_ins_id uuid, p_cde_codtd text, p_jus_id uuid) RETURNS TABLE("jus_id" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- Stores the period that justifies a document line under JUS_ID (a new one when none is given), which comes back.
    p_jus_id := coalesce(p_jus_id, gen_random_uuid());
    INSERT INTO dbo.spodocumentos_justificacao (jus_id, jus_cdeid, jus_dtinicio, jus_dttermino, jus_anomes, jus_anomesdif, jus_quant, jus_punit,
        jus_descod, jus_desperc, jus_desfamcod, jus_desfamperc, jus_desprocod, jus_desproperc, jus_valordesconto, jus_desqtcod,
        jus_desqtperc, jus_valordescquant, jus_valormulta, jus_codti, jus_perciva)
    VALUES (p_jus_id, p_jus_cdeid, p_jus_dtinicio, p_jus_dttermino, p_jus_anomes,
        CASE WHEN p_jus_anomesdif ~ '^[0-9]{6}$' THEN to_date(p_jus_anomesdif, 'YYYYMM') END, p_jus_quant, p_jus_punit,
        p_jus_descod, p_jus_desperc, p_jus_desfamcod, p_jus_desfamperc, p_jus_desprocod, p_jus_desproperc, p_jus_valordesconto, p_jus_desqtcod,
        p_jus_desqtperc, p_jus_valordescquant, p_jus_valormulta, p_jus_codti, p_jus_perciva);
    RETURN QUERY SELECT p_jus_id;
END $$;

CREATE FUNCTION dbo.spo_insertDocumentoFactura(p_cma_empid int, p_cma_centro text, p_cma_codtd text, p_cma_numero int, p_cma_motivo text, p_cma_via smallint, p_cma_indid uuid, p_cma_entid uuid, p_cma_nome text, p_cma_pais text, p_cma_nif text, p_cma_morada text, p_cma_codpostal text, p_cma_visnum int, p_cma_visstr text, p_cma_iliquido numeric, p_cma_desconto numeric, p_cma_ivacodregiao text, p_cma_ivaisento numeric, p_cma_ivareduzido numeric, p_cma_ivaintermedio numeric, p_cma_ivanormal numeric, p_cma_ivaoutros numeric, p_cma_softwarecertificatenumber text, p_cma_cripta text, p_cma_keyversion int, p_cma_obs text, p_cma_oldnum text, p_ultdata_tdo timestamp, p_valor_liquidado numeric, p_vendedor uuid, p_config_numeracao text, p_iduser uuid) RETURNS TABLE("cma_dataemi" timestamp, "ins_id" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
    v_data timestamp;
    -- Prices include VAT: the total is the gross plus the discount; the VAT fields are the part of it that is tax.
    v_total numeric := coalesce(p_cma_iliquido, 0) + coalesce(p_cma_desconto, 0);
    v_ins uuid := gen_random_uuid();
BEGIN
    -- Stores the invoice's header as spo_insertDocumentoMaster does and, as an enrolment carrying the document's key,
    -- what is left to settle of it (total less what was paid), so the debts list it until a receipt settles it.
    SELECT m.cma_dataemi INTO v_data FROM dbo.spo_insertDocumentoMaster(p_cma_empid, p_cma_centro, p_cma_codtd, p_cma_numero,
        p_cma_motivo, p_cma_via, p_cma_indid, p_cma_entid, p_cma_nome, p_cma_pais, p_cma_nif, p_cma_morada, p_cma_codpostal,
        p_cma_visnum, p_cma_visstr, p_cma_iliquido, p_cma_desconto, p_cma_ivacodregiao, p_cma_ivaisento, p_cma_ivareduzido,
        p_cma_ivaintermedio, p_cma_ivanormal, p_cma_ivaoutros, p_cma_softwarecertificatenumber, p_cma_cripta, p_cma_keyversion,
        p_cma_obs, p_cma_oldnum, p_ultdata_tdo, p_vendedor, p_config_numeracao, p_iduser) m;
    INSERT INTO dbo.spoinscricoes (ins_id, ins_indid, ins_entid, ins_status, ins_inicio, ins_termino, ins_preco, ins_quant,
        ins_japago, ins_pago, ins_npagam, ins_docempid, ins_doccentro, ins_doccodtd, ins_docnumero, ins_respindid, ins_respentid,
        ins_opinsert, ins_dtinsert, ins_opmodified, ins_dtmodified)
    VALUES (v_ins, p_cma_indid, p_cma_entid, true, v_data, v_data, v_total, 1,
        coalesce(p_valor_liquidado, 0), CASE WHEN coalesce(p_valor_liquidado, 0) >= v_total THEN 1 ELSE 0 END, 0,
        p_cma_empid, p_cma_centro, p_cma_codtd, p_cma_numero, p_cma_indid, p_cma_entid,
        p_iduser, localtimestamp, p_iduser, localtimestamp);
    RETURN QUERY SELECT v_data, v_ins;
END $$;

CREATE FUNCTION dbo.spo_insertDocumentoIVA(p_diva_empid int, p_diva_centro text, p_diva_codtd text, p_diva_numero int, p_diva_ivacod int, p_diva_codregiao text, p_diva_codtaxa text, p_diva_perciva numeric, p_diva_incidencia numeric, p_diva_valoriva numeric, p_diva_id uuid) RETURNS TABLE("diva_id" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- Stores one tax line of a document under DIVA_ID (a new one when none is given), which comes back.
    p_diva_id := coalesce(p_diva_id, gen_random_uuid());
    INSERT INTO dbo.spodocumentos_iva (diva_id, diva_empid, diva_centro, diva_codtd, diva_numero, diva_ivacod, diva_codregiao, diva_codtaxa,
        diva_perciva, diva_incidencia, diva_valoriva)
    VALUES (p_diva_id, p_diva_empid, p_diva_centro, p_diva_codtd, p_diva_numero, p_diva_ivacod, p_diva_codregiao, p_diva_codtaxa,
        p_diva_perciva, p_diva_incidencia, p_diva_valoriva);
    RETURN QUERY SELECT p_diva_id;
END $$;

CREATE FUNCTION dbo.spo_insertDocumentoMaster(p_cma_empid int, p_cma_centro text, p_cma_codtd text, p_cma_numero int, p_cma_motivo text, p_cma_via smallint, p_cma_indid uuid, p_cma_entid uuid, p_cma_nome text, p_cma_pais text, p_cma_nif text, p_cma_morada text, p_cma_codpostal text, p_cma_visnum int, p_cma_visstr text, p_cma_iliquido numeric, p_cma_desconto numeric, p_cma_ivacodregiao text, p_cma_ivaisento numeric, p_cma_ivareduzido numeric, p_cma_ivaintermedio numeric, p_cma_ivanormal numeric, p_cma_ivaoutros numeric, p_cma_softwarecertificatenumber text, p_cma_cripta text, p_cma_keyversion int, p_cma_obs text, p_cma_oldnum text, p_ultdata_tdo timestamp, p_vendedor uuid, p_config_numeracao text, p_iduser uuid) RETURNS TABLE("cma_dataemi" timestamp) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
    -- Issued now, never before the series' last issue.
    v_data timestamp := greatest(localtimestamp(0), coalesce(p_ultdata_tdo, localtimestamp(0)));
    -- Prices include VAT: the total is the gross plus the discount; the VAT fields are the part of it that is tax.
    v_total numeric := coalesce(p_cma_iliquido, 0) + coalesce(p_cma_desconto, 0);
BEGIN
    -- Stores the document's header under its number and returns its issue date.
    INSERT INTO dbo.spodocumentos_master (cma_empid, cma_centro, cma_codtd, cma_numero, cma_status, cma_motivo, cma_via,
        cma_indid, cma_entid, cma_nome, cma_pais, cma_nif, cma_morada, cma_codpostal, cma_visnum, cma_visstr, cma_dataemi,
        cma_iliquido, cma_desconto, cma_ivacodregiao, cma_ivaisento, cma_ivareduzido, cma_ivaintermedio, cma_ivanormal,
        cma_ivaoutros, cma_total, cma_softwarecertificatenumber, cma_cripta, cma_keyversion, cma_obs, cma_oldnum,
        cma_vendedor, cma_opinsert, cma_opmodified)
    VALUES (p_cma_empid, p_cma_centro, p_cma_codtd, p_cma_numero, true, p_cma_motivo, p_cma_via,
        p_cma_indid, p_cma_entid, p_cma_nome, p_cma_pais, p_cma_nif, p_cma_morada, p_cma_codpostal, p_cma_visnum, p_cma_visstr, v_data,
        p_cma_iliquido, p_cma_desconto, p_cma_ivacodregiao, p_cma_ivaisento, p_cma_ivareduzido, p_cma_ivaintermedio, p_cma_ivanormal,
        p_cma_ivaoutros, v_total, p_cma_softwarecertificatenumber, p_cma_cripta, p_cma_keyversion, p_cma_obs, p_cma_oldnum,
        p_vendedor, p_iduser, p_iduser);
    RETURN QUERY SELECT v_data;
END $$;

CREATE FUNCTION dbo.spo_updateTDocumento(p_tdo_empid int, p_tdo_deleg text, p_tdo_codtd text, p_tdo_descricao text, p_tdo_ultnum int, p_tdo_natureza text, p_tdo_ncopias smallint, p_tdo_destino text, p_tdo_cntclassificar boolean, p_tdo_cntcodigo text, p_tdo_cripta text, p_tdo_ultemitido timestamp, p_iduser uuid) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Writes a series' settings (the number, signature and last issue date live in the issued documents).
    UPDATE dbo.spotdocumentos SET tdo_descricao = coalesce(p_tdo_descricao, tdo_descricao), tdo_natureza = coalesce(p_tdo_natureza, tdo_natureza),
        tdo_ncopias = coalesce(p_tdo_ncopias, tdo_ncopias), tdo_destino = coalesce(p_tdo_destino, tdo_destino),
        tdo_cntclassificar = coalesce(p_tdo_cntclassificar, tdo_cntclassificar), tdo_cntcodigo = coalesce(p_tdo_cntcodigo, tdo_cntcodigo)
    WHERE tdo_empid = p_tdo_empid AND tdo_deleg = p_tdo_deleg AND tdo_codtd = p_tdo_codtd;
    IF NOT FOUND THEN
        INSERT INTO dbo.spotdocumentos (tdo_empid, tdo_deleg, tdo_codtd, tdo_descricao, tdo_natureza, tdo_ncopias, tdo_destino, tdo_cntclassificar, tdo_cntcodigo)
        VALUES (p_tdo_empid, p_tdo_deleg, p_tdo_codtd, p_tdo_descricao, p_tdo_natureza, p_tdo_ncopias, p_tdo_destino, p_tdo_cntclassificar, p_tdo_cntcodigo);
    END IF;
END $$;

CREATE FUNCTION dbo.spo_selectIndividuoExtractoFinanceiro(p_ind_id uuid, p_ent_id uuid, p_dataini timestamp, p_datafim timestamp, p_empid int, p_centro text, p_codtd text, p_numero int) RETURNS TABLE("cma_empid" int, "cma_centro" text, "cma_codtd" text, "cma_numero" int, "cma_status" boolean, "cma_statusestorno" boolean, "cma_motivo" text, "cma_estorno" text, "cma_estempid" int, "cma_estcentro" text, "cma_estcodtd" text, "cma_estnumero" int, "cma_via" smallint, "cma_indid" uuid, "cma_visnum" int, "cma_visstr" text, "cma_dataemi" timestamp, "cma_iliquido" numeric, "cma_desconto" numeric, "cma_ivacodregiao" text, "cma_ivaisento" numeric, "cma_ivareduzido" numeric, "cma_ivaintermedio" numeric, "cma_ivanormal" numeric, "cma_ivaoutros" numeric, "cma_total" numeric, "cma_cripta" text, "cma_idcedis" text, "cma_obs" text, "cma_oldnum" text, "cma_tercdoc" text, "cma_opinsert" uuid, "cma_dtinsert" timestamp, "cma_opmodified" uuid, "cma_dtmodified" timestamp, "cde_id" uuid, "cde_empid" int, "cde_centro" text, "cde_codtd" text, "cde_numero" int, "cde_insid" uuid, "cde_descricao" text, "cde_descricao2" text, "cde_quant" numeric, "cde_punit" numeric, "cde_descod" int, "cde_desperc" numeric, "cde_desfamcod" int, "cde_desfamperc" numeric, "cde_desprocod" int, "cde_desproperc" numeric, "cde_valordesconto" numeric, "cde_desqtcod" int, "cde_desqtperc" numeric, "cde_valordescquant" numeric, "cde_valormulta" numeric, "cde_codti" int, "cde_perciva" numeric, "cde_obs" text, "cde_statusestorno" boolean, "cde_estempid" int, "cde_estcentro" text, "cde_estcodtd" text, "cde_estnumero" int, "cde_e13" boolean, "cde_reserveidrp" int, "tipo_linha" text, "id" text, "pai" text, "descricao" text, "saldo" numeric, "tdo_descricao" text, "mp_id" int, "mp_descricao" text, "mp_icone" text, "ins_quant" numeric, "ins_qtacumulada" numeric, "ins_qtconsumida" numeric, "ins_ptindid" uuid, "ins_tipo" text, "ins_mpid" int, "ins_obs" text, "tax_tipo" text, "tax_unidmed" text, "tax_terceiro" boolean, "ins_indid" uuid, "ins_indnome" text, "ins_opmodified" text, "ins_dtmodified" timestamp) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- A member's (or entity's) documents in the period, newest first: a row for the document (TIPO_LINHA 'M', no CDE_ID)
    -- with its payment method, then a row per line ('D', PAI the document), with the enrolment and fee each line is for.
    RETURN QUERY SELECT (m.cma_empid)::int,
        (m.cma_centro)::text,
        (m.cma_codtd)::text,
        (m.cma_numero)::int,
        (m.cma_status)::boolean,
        NULL::boolean,
        (m.cma_motivo)::text,
        NULL::text,
        NULL::int,
        NULL::text,
        NULL::text,
        NULL::int,
        (m.cma_via)::smallint,
        (m.cma_indid)::uuid,
        (m.cma_visnum::int)::int,
        (m.cma_visstr)::text,
        (m.cma_dataemi)::timestamp,
        (m.cma_iliquido)::numeric,
        (m.cma_desconto)::numeric,
        (m.cma_ivacodregiao)::text,
        (m.cma_ivaisento)::numeric,
        (m.cma_ivareduzido)::numeric,
        (m.cma_ivaintermedio)::numeric,
        (m.cma_ivanormal)::numeric,
        (m.cma_ivaoutros)::numeric,
        (m.cma_total)::numeric,
        (m.cma_cripta)::text,
        NULL::text,
        (m.cma_obs)::text,
        (m.cma_oldnum)::text,
        NULL::text,
        (m.cma_opinsert)::uuid,
        NULL::timestamp,
        (m.cma_opmodified)::uuid,
        NULL::timestamp,
        (d.cde_id)::uuid,
        (d.cde_empid)::int,
        (d.cde_centro)::text,
        (d.cde_codtd)::text,
        (d.cde_numero)::int,
        (d.cde_insid)::uuid,
        (d.cde_descricao)::text,
        (d.cde_descricao2)::text,
        (d.cde_quant)::numeric,
        (d.cde_punit)::numeric,
        (d.cde_descod)::int,
        (d.cde_desperc)::numeric,
        (d.cde_desfamcod)::int,
        (d.cde_desfamperc)::numeric,
        (d.cde_desprocod)::int,
        (d.cde_desproperc)::numeric,
        (d.cde_valordesconto)::numeric,
        (d.cde_desqtcod)::int,
        (d.cde_desqtperc)::numeric,
        (d.cde_valordescquant)::numeric,
        (d.cde_valormulta)::numeric,
        (d.cde_codti)::int,
        (d.cde_perciva)::numeric,
        (d.cde_obs)::text,
        NULL::boolean,
        (d.cde_estempid)::int,
        (d.cde_estcentro)::text,
        (d.cde_estcodtd)::text,
        (d.cde_estnumero)::int,
        (d.cde_e13)::boolean,
        (d.cde_reserveidrp)::int,
        (CASE WHEN d.cde_id IS NULL THEN 'M' ELSE 'D' END)::text,
        (coalesce(d.cde_id::text, m.cma_centro || '.' || m.cma_empid || '-' || m.cma_codtd || '-' || m.cma_numero))::text,
        (CASE WHEN d.cde_id IS NOT NULL THEN m.cma_centro || '.' || m.cma_empid || '-' || m.cma_codtd || '-' || m.cma_numero END)::text,
        (coalesce(d.cde_descricao, td.tdo_descricao))::text,
        (m.cma_total::numeric)::numeric,
        (td.tdo_descricao)::text,
        (mp.mp_id)::int,
        (mp.mp_descricao)::text,
        (mp.mp_icone)::text,
        (i.ins_quant)::numeric,
        (i.ins_qtacumulada)::numeric,
        (i.ins_qtconsumida)::numeric,
        (i.ins_ptindid)::uuid,
        (i.ins_tipo)::text,
        (i.ins_mpid)::int,
        (i.ins_obs)::text,
        (t.tax_tipo)::text,
        (t.tax_unidmed)::text,
        (t.tax_terceiro)::boolean,
        (i.ins_indid)::uuid,
        (ind.ind_nome)::text,
        (i.ins_opmodified::text)::text,
        (i.ins_dtmodified)::timestamp
    FROM dbo.spodocumentos_master m
    LEFT JOIN LATERAL (SELECT (NULL::dbo.spodocumentos_detalhe).*
        UNION ALL SELECT dd.* FROM dbo.spodocumentos_detalhe dd
        WHERE dd.cde_empid = m.cma_empid AND dd.cde_centro = m.cma_centro AND dd.cde_codtd = m.cma_codtd AND dd.cde_numero = m.cma_numero::int) d ON true
    LEFT JOIN dbo.spoinscricoes i ON i.ins_id = d.cde_insid
    LEFT JOIN dbo.spoindividuos ind ON ind.ind_id = i.ins_indid
    LEFT JOIN dbo.spotaxas t ON t.tax_id = i.ins_txpid
    LEFT JOIN dbo.spomeiospagamento mp ON mp.mp_id = CASE WHEN d.cde_id IS NULL THEN (SELECT pg.mpag_mpid FROM dbo.spodocumentos_mpag pg
        WHERE pg.mpag_empid = m.cma_empid AND pg.mpag_centro = m.cma_centro AND pg.mpag_codtd = m.cma_codtd AND pg.mpag_numero = m.cma_numero::int
        ORDER BY pg.mpag_valor DESC LIMIT 1) ELSE i.ins_mpid END
    LEFT JOIN dbo.spotdocumentos td ON td.tdo_empid = m.cma_empid AND td.tdo_deleg = m.cma_centro AND td.tdo_codtd = m.cma_codtd
    WHERE ((p_ind_id IS NOT NULL AND m.cma_indid = p_ind_id) OR (p_ent_id IS NOT NULL AND m.cma_entid = p_ent_id))
      AND (p_dataini IS NULL OR m.cma_dataemi >= p_dataini) AND (p_datafim IS NULL OR m.cma_dataemi < p_datafim + interval '1 day')
      AND (p_empid IS NULL OR m.cma_empid = p_empid) AND (p_centro IS NULL OR m.cma_centro = p_centro)
      AND (p_codtd IS NULL OR m.cma_codtd = p_codtd) AND (p_numero IS NULL OR m.cma_numero::int = p_numero)
    ORDER BY m.cma_dataemi DESC, m.cma_id, d.cde_id IS NOT NULL, d.cde_nordem;
END $$;

CREATE FUNCTION dbo.spo_insertIntCntMaster(p_iduser uuid, p_cntm_empresa boolean, p_cntm_cenid text, p_cntm_data timestamp, p_cntm_cntid int, p_cntm_status boolean, p_cnmt_ficheiro text, p_cntm_datainicial timestamp, p_cntm_datafinal timestamp, p_cntm_ndocumentos int, p_cntm_tdebito numeric, p_cntm_tcredito numeric) RETURNS TABLE("resultado" boolean, "idprocessamento" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_id int;
BEGIN
    -- Opens an accounting export run and returns its number.
    INSERT INTO dbo.spointcnt_master (cntm_empresa, cntm_cenid, cntm_data, cntm_cntid, cntm_status, cnmt_ficheiro, cntm_datainicial,
        cntm_datafinal, cntm_ndocumentos, cntm_tdebito, cntm_tcredito, cntm_opinsert, cntm_dtinsert, cntm_opmodified, cntm_dtmodified)
    VALUES (p_cntm_empresa, p_cntm_cenid, p_cntm_data, p_cntm_cntid, p_cntm_status, p_cnmt_ficheiro, p_cntm_datainicial,
        p_cntm_datafinal, p_cntm_ndocumentos, p_cntm_tdebito, p_cntm_tcredito, p_iduser, localtimestamp, p_iduser, localtimestamp)
    RETURNING cntm_id INTO v_id;
    RETURN QUERY SELECT true, v_id;
END $$;

CREATE FUNCTION dbo.spo_updateCntDocumento(p_cma_empid int, p_cma_centro text, p_cma_codtd text, p_cma_numero int, p_cma_cntmid int, p_processado boolean, p_mpprocessado boolean) RETURNS TABLE("result" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE n int;
BEGIN
    -- Marks a document as exported to accounting in the given run; result = documents marked.
    UPDATE dbo.spodocumentos_master SET cma_cntmid = p_cma_cntmid, cma_cntprocessado = coalesce(p_processado, cma_cntprocessado),
        cma_cntmpprocessado = coalesce(p_mpprocessado, cma_cntmpprocessado)
    WHERE cma_empid = p_cma_empid AND cma_centro = p_cma_centro AND cma_codtd = p_cma_codtd AND cma_numero::int = p_cma_numero;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT n;
END $$;

CREATE FUNCTION dbo.spo_selectDocumentoDetalhes(p_cde_empid int, p_cde_centro text, p_cde_codtd text, p_cde_numero int) RETURNS TABLE("cde_id" uuid, "cde_centro" text, "cde_codtd" text, "cde_empid" int, "cde_numero" int, "cde_nordem" int, "cde_insid" uuid, "cde_descricao" text, "cde_descricao2" text, "cde_quant" numeric, "cde_punit" numeric, "cde_descod" int, "cde_desperc" numeric, "cde_desfamcod" int, "cde_desfamperc" numeric, "cde_desprocod" int, "cde_desproperc" numeric, "cde_valordesconto" numeric, "cde_desqtcod" int, "cde_desqtperc" numeric, "cde_valordescquant" numeric, "cde_valormulta" numeric, "cde_codti" int, "cde_perciva" numeric, "cde_obs" text, "cde_statusestorno" boolean, "cde_estcentro" text, "cde_estcodtd" text, "cde_estempid" int, "cde_estnumero" int, "cde_cdeid" uuid, "cde_reserveidrp" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The lines of a document in their order.
    RETURN QUERY SELECT (d.cde_id)::uuid,
        (d.cde_centro)::text,
        (d.cde_codtd)::text,
        (d.cde_empid)::int,
        (d.cde_numero)::int,
        (d.cde_nordem)::int,
        (d.cde_insid)::uuid,
        (d.cde_descricao)::text,
        (d.cde_descricao2)::text,
        (d.cde_quant)::numeric,
        (d.cde_punit)::numeric,
        (d.cde_descod)::int,
        (d.cde_desperc)::numeric,
        (d.cde_desfamcod)::int,
        (d.cde_desfamperc)::numeric,
        (d.cde_desprocod)::int,
        (d.cde_desproperc)::numeric,
        (d.cde_valordesconto)::numeric,
        (d.cde_desqtcod)::int,
        (d.cde_desqtperc)::numeric,
        (d.cde_valordescquant)::numeric,
        (d.cde_valormulta)::numeric,
        (d.cde_codti)::int,
        (d.cde_perciva)::numeric,
        (d.cde_obs)::text,
        NULL::boolean,
        (d.cde_estcentro)::text,
        (d.cde_estcodtd)::text,
        (d.cde_estempid)::int,
        (d.cde_estnumero)::int,
        (d.cde_cdeid)::uuid,
        (d.cde_reserveidrp)::int
    FROM dbo.spodocumentos_detalhe d
    WHERE d.cde_empid = p_cde_empid AND d.cde_centro = p_cde_centro AND d.cde_codtd = p_cde_codtd AND d.cde_numero = p_cde_numero
    ORDER BY d.cde_nordem;
END $$;

CREATE FUNCTION dbo.spo_updateFacturaRecVerde(p_iduser uuid, p_empid int, p_centro text, p_codtd text, p_numero int, p_rec_numero text, p_rec_data timestamp, p_rec_valor numeric) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Records on an invoice the green receipt (number, date) that it is settled by.
    UPDATE dbo.spodocumentos_master SET cma_docexterno = p_rec_numero, cma_situacaodata = p_rec_data, cma_opmodified = p_iduser
    WHERE cma_empid = p_empid AND cma_centro = p_centro AND cma_codtd = p_codtd AND cma_numero::int = p_numero;
END $$;

CREATE FUNCTION dbo.spo_selectIndividuoInscricoesAbatimento(p_ind_id uuid, p_ent_id uuid, p_ins_id uuid, p_soactuais boolean) RETURNS TABLE("ins_id" uuid, "ins_cprid" uuid, "ins_inicio" timestamp, "ins_termino" timestamp, "ins_dataultdeb" timestamp, "ins_ptindid" uuid, "ins_preco" numeric, "ins_quant" numeric, "ins_ivacod" int, "ins_ivaperc" numeric, "ins_respindid" uuid, "ins_respentid" uuid, "ins_mpid" int, "ins_prmid" uuid, "ins_descod" int, "ins_desperc" numeric, "ins_desfamcod" int, "ins_desfamperc" numeric, "ins_desprocod1" int, "ins_desproperc1" numeric, "ins_despronper1" smallint, "ins_despropon1" int, "ins_desprocod2" int, "ins_desproperc2" numeric, "ins_despronper2" smallint, "ins_despropon2" int, "ins_desprocod3" int, "ins_desproperc3" numeric, "ins_despronper3" smallint, "ins_despropon3" int, "ins_desprocod4" int, "ins_desproperc4" numeric, "ins_despronper4" smallint, "ins_despropon4" int, "ins_desprocod5" int, "ins_desproperc5" numeric, "ins_despronper5" smallint, "ins_despropon5" int, "ins_desprocod6" int, "ins_desproperc6" numeric, "ins_despronper6" smallint, "ins_despropon6" int, "ins_docempid" int, "ins_doccentro" text, "ins_doccodtd" text, "ins_docnumero" int, "ins_percentagem" numeric, "ins_jarenovou" smallint, "ins_jacancelou" boolean, "ins_cancelarem" timestamp, "ins_opcancelamento" uuid, "ins_dtcancelamento" timestamp, "ins_nib" text, "ins_refsdd" text, "ins_sddemissao" smallint, "ins_sddvmax" numeric, "ins_sdddtmax" timestamp, "ins_obs" text, "tax_id" uuid, "tax_descricao" text, "tax_unidmed" text, "tax_tipo" text, "tax_terceiro" boolean, "tax_protemp" text, "pro_tipo" text, "cma_dataemi" timestamp, "cpr_cenid" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The enrolments of a member or entity a deduction may apply to (only current ones when asked), with the
    -- issue date of the document that billed them.
    RETURN QUERY SELECT (i.ins_id)::uuid,
        (i.ins_cprid)::uuid,
        (i.ins_inicio)::timestamp,
        (i.ins_termino)::timestamp,
        (i.ins_dataultdeb)::timestamp,
        (i.ins_ptindid)::uuid,
        (i.ins_preco)::numeric,
        (i.ins_quant)::numeric,
        (i.ins_ivacod)::int,
        (i.ins_ivaperc)::numeric,
        (i.ins_respindid)::uuid,
        (i.ins_respentid)::uuid,
        (i.ins_mpid)::int,
        (i.ins_prmid)::uuid,
        (i.ins_descod)::int,
        (i.ins_desperc)::numeric,
        (i.ins_desfamcod)::int,
        (i.ins_desfamperc)::numeric,
        (i.ins_desprocod1)::int,
        (i.ins_desproperc1)::numeric,
        (i.ins_despronper1)::smallint,
        (i.ins_despropon1)::int,
        (i.ins_desprocod2)::int,
        (i.ins_desproperc2)::numeric,
        (i.ins_despronper2)::smallint,
        (i.ins_despropon2)::int,
        (i.ins_desprocod3)::int,
        (i.ins_desproperc3)::numeric,
        (i.ins_despronper3)::smallint,
        (i.ins_despropon3)::int,
        (i.ins_desprocod4)::int,
        (i.ins_desproperc4)::numeric,
        (i.ins_despronper4)::smallint,
        (i.ins_despropon4)::int,
        (i.ins_desprocod5)::int,
        (i.ins_desproperc5)::numeric,
        (i.ins_despronper5)::smallint,
        (i.ins_despropon5)::int,
        (i.ins_desprocod6)::int,
        (i.ins_desproperc6)::numeric,
        (i.ins_despronper6)::smallint,
        (i.ins_despropon6)::int,
        (i.ins_docempid)::int,
        (i.ins_doccentro)::text,
        (i.ins_doccodtd)::text,
        (i.ins_docnumero)::int,
        (i.ins_percentagem)::numeric,
        (i.ins_jarenovou)::smallint,
        (i.ins_jacancelou)::boolean,
        (i.ins_cancelarem)::timestamp,
        (i.ins_opcancelamento)::uuid,
        (i.ins_dtcancelamento)::timestamp,
        (i.ins_nib)::text,
        (i.ins_refsdd)::text,
        (i.ins_sddemissao)::smallint,
        (i.ins_sddvmax)::numeric,
        (i.ins_sdddtmax)::timestamp,
        (i.ins_obs)::text,
        (t.tax_id)::uuid,
        (t.tax_descricao)::text,
        (t.tax_unidmed)::text,
        (t.tax_tipo)::text,
        (t.tax_terceiro)::boolean,
        (t.tax_protemp)::text,
        (p.pro_tipo)::text,
        ((SELECT m.cma_dataemi FROM dbo.spodocumentos_master m WHERE m.cma_empid = i.ins_docempid AND m.cma_centro = i.ins_doccentro AND m.cma_codtd = i.ins_doccodtd AND m.cma_numero::int = i.ins_docnumero LIMIT 1))::timestamp,
        (c.cpr_cenid)::text
    FROM dbo.spoinscricoes i
    LEFT JOIN dbo.spotaxas t ON t.tax_id = i.ins_txpid
    LEFT JOIN dbo.spocenproj c ON c.cpr_id = i.ins_cprid
    LEFT JOIN dbo.spoprojectos p ON p.pro_id = c.cpr_proid
    LEFT JOIN dbo.spocentros cen ON cen.cen_id = c.cpr_cenid
    LEFT JOIN dbo.spomeiospagamento mp ON mp.mp_id = i.ins_mpid
    WHERE ((p_ind_id IS NOT NULL AND i.ins_indid = p_ind_id) OR (p_ent_id IS NOT NULL AND i.ins_entid = p_ent_id))
      AND (p_ins_id IS NULL OR i.ins_id = p_ins_id) AND coalesce(i.ins_status, true)
      AND (NOT coalesce(p_soactuais, false) OR i.ins_termino IS NULL OR i.ins_termino >= current_date)
    ORDER BY i.ins_inicio;
END $$;

CREATE FUNCTION dbo.spo_insertPontosMovimento(p_iduser uuid, p_idutente uuid, p_data timestamp, p_manual boolean, p_tipo int, p_descricao text, p_pontos int, p_idinscricao uuid, p_idmovimento uuid, p_idcheckin uuid, p_iddocdetalhe uuid) RETURNS SETOF uuid LANGUAGE plpgsql AS $$
DECLARE v_id uuid := gen_random_uuid();
BEGIN
    -- A points movement of a member; returns its id.
    INSERT INTO dbo.spopontos (pon_id, pon_indid, pon_data, pon_manual, pon_tpoid, pon_descricao, pon_pontos, pon_insid, pon_movid,
        pon_chkid, pon_cdeid, pon_opinsert, pon_dtinsert, pon_opmodified, pon_dtmodified, pon_status)
    VALUES (v_id, p_idutente, coalesce(p_data, localtimestamp), p_manual, p_tipo, p_descricao, p_pontos, p_idinscricao, p_idmovimento,
        p_idcheckin, p_iddocdetalhe, p_iduser, localtimestamp, p_iduser, localtimestamp, true);
    RETURN NEXT v_id;
END $$;

CREATE FUNCTION dbo.spo_selectIndividuoInscricoes(p_ind_id uuid) RETURNS TABLE("tipo" int, "cen_id" text, "cen_descricao" text, "pro_id" uuid, "cpr_id" uuid, "pro_nome" text, "pro_nivelhierarquia" int, "ins_txpid" uuid, "tax_id" uuid, "tax_descricao" text, "tax_terceiro" boolean, "tax_unidmedren" text, "tax_unidmed" text, "tax_unidut" text, "tax_validaca" boolean, "tax_renovapara" uuid, "ins_id" uuid, "ins_inicio" timestamp, "ins_termino" timestamp, "ins_dataultdeb" timestamp, "ins_ptindid" uuid, "ins_mpid" int, "mp_descricao" text, "mp_icone" text, "ins_nib" text, "ins_refsdd" text, "ins_respindid" uuid, "ins_respentid" uuid, "ins_npagam" int, "ins_pago" smallint, "ins_qtacumulada" numeric, "ins_qtconsumida" numeric, "ins_jarenovou" boolean, "ins_jacancelou" boolean, "ins_cancelarem" timestamp, "ins_motid" int, "mot_descricao" text, "ins_mpinicio" timestamp, "ins_percentagem" numeric, "ins_preco" numeric, "desconto" numeric, "cor" text, "sessoes" numeric, "ins_transferencia" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- A member's enrolments with their fee, activity and centre, newest first.
    RETURN QUERY SELECT (1)::int,
        (cen.cen_id)::text,
        (cen.cen_descricao)::text,
        (p.pro_id)::uuid,
        (c.cpr_id)::uuid,
        (p.pro_nome)::text,
        (p.pro_nivelhierarquia)::int,
        (i.ins_txpid)::uuid,
        (t.tax_id)::uuid,
        (t.tax_descricao)::text,
        (t.tax_terceiro)::boolean,
        (t.tax_unidmedren)::text,
        (t.tax_unidmed)::text,
        (t.tax_unidut)::text,
        (t.tax_validaca::int)::boolean,
        (t.tax_renovapara)::uuid,
        (i.ins_id)::uuid,
        (i.ins_inicio)::timestamp,
        (i.ins_termino)::timestamp,
        (i.ins_dataultdeb)::timestamp,
        (i.ins_ptindid)::uuid,
        (i.ins_mpid)::int,
        (mp.mp_descricao)::text,
        (mp.mp_icone)::text,
        (i.ins_nib)::text,
        (i.ins_refsdd)::text,
        (i.ins_respindid)::uuid,
        (i.ins_respentid)::uuid,
        (i.ins_npagam)::int,
        (i.ins_pago)::smallint,
        (i.ins_qtacumulada)::numeric,
        (i.ins_qtconsumida)::numeric,
        (i.ins_jarenovou::int)::boolean,
        (i.ins_jacancelou)::boolean,
        (i.ins_cancelarem)::timestamp,
        (i.ins_motid)::int,
        NULL::text,
        (i.ins_mpinicio)::timestamp,
        (i.ins_percentagem)::numeric,
        (i.ins_preco)::numeric,
        (i.ins_desperc)::numeric,
        (p.pro_cor)::text,
        (coalesce(i.ins_qtacumulada, 0) - coalesce(i.ins_qtconsumida, 0))::numeric,
        (i.ins_transferencia)::uuid
    FROM dbo.spoinscricoes i
    LEFT JOIN dbo.spotaxas t ON t.tax_id = i.ins_txpid
    LEFT JOIN dbo.spocenproj c ON c.cpr_id = i.ins_cprid
    LEFT JOIN dbo.spoprojectos p ON p.pro_id = c.cpr_proid
    LEFT JOIN dbo.spocentros cen ON cen.cen_id = c.cpr_cenid
    LEFT JOIN dbo.spomeiospagamento mp ON mp.mp_id = i.ins_mpid
    WHERE i.ins_indid = p_ind_id AND coalesce(i.ins_status, true) AND i.ins_doccodtd IS NULL
    ORDER BY i.ins_inicio DESC;
END $$;

CREATE FUNCTION dbo.spo_selectConfiguracao(p_id int, INOUT "valor" text, INOUT "tipo" text, INOUT "maximo" int, INOUT "possiveis" text) LANGUAGE plpgsql AS $$
BEGIN
    -- A setting's value (spoconf.spo_valor); the table holds no type, maximum or list of values.
    SELECT c.spo_valor INTO valor FROM dbo.spoconf c WHERE c.spo_id = p_id;
    tipo := ''; maximo := 0; possiveis := '';
END $$;

CREATE FUNCTION dbo.spo_selectIndividuoHorariosCheckin(p_cen_id text, p_ind_id uuid, p_data timestamp, p_dia_todo boolean, p_selfservice boolean, p_online smallint) RETURNS TABLE("tmp_id" uuid, "tmp_homid" uuid, "tmp_homdescricao" text, "tmp_homevento" boolean, "tmp_pronivelhierarquia" int, "tmp_prohierarquia" uuid, "tmp_proid" uuid, "tmp_pronome" text, "tmp_proconfirmacaopro" boolean, "tmp_cendescricao" text, "tmp_nxpsemana" smallint, "tmp_profissionalid" uuid, "tmp_profissional" text, "tmp_thor" text, "tmp_apaga" boolean, "tmp_insh" boolean, "tmp_dahora" text, "tmp_ahora" text, "tmp_lotcheckin" int, "tmp_lotcheckinonline" int, "tmp_lotactual" int, "tmp_prologo" uuid, "tmp_duracaomedia" int, "tmp_cprid" uuid, "tmp_hodid" uuid, "tmp_sessoes" numeric, "tmp_insid" uuid, "tmp_acumulasessoes" boolean, "tmp_uniquidpro" uuid, "tmp_taxunidut" text, "tmp_taxpt" boolean, "tmp_marcada" boolean, "tmp_reservada" boolean, "tmp_valido_ate" timestamp, "tmp_taxid" uuid, "tmp_abatecheckin" boolean, "tmp_taxtipo" text, "tmp_taxunidmed" text, "tmp_ul" boolean, "tmp_valorul" numeric, "tmp_movid" uuid, "tmp_online" boolean, "tmp_insdataultdeb" timestamp, "tmp_insinicio" timestamp, "tmp_marcada_acompanhante" boolean, "tmp_reservada_acompanhante" boolean) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The slots of a centre's timetables on DATA (from now on unless DIA_TODO) with, for member IND_ID, the enrolment in
    -- force that gives access to each (by its timetables, else by its centre/project); without one TMP_TAXTIPO is
    -- NAO_PODE_MARCAR. TMP_LOTACTUAL counts that day's check-ins of the slot; TMP_MARCADA / TMP_RESERVADA tell whether
    -- the member has a check-in (1) / reservation (2) in it.
    RETURN QUERY SELECT (d.hod_id)::uuid,
           (m.hom_id)::uuid,
           (m.hom_descricao)::text,
           (false)::boolean,
           (p.pro_nivelhierarquia)::int,
           (p.pro_hierarquia)::uuid,
           (p.pro_id)::uuid,
           (p.pro_nome)::text,
           (t.tax_confirmapro)::boolean,
           (c.cen_descricao)::text,
           (m.hom_nxpsemana)::smallint,
           (pf.ind_id)::uuid,
           (pf.ind_nome)::text,
           (m.hom_thorid::text)::text,
           (false)::boolean,
           (i.insh)::boolean,
           (d.hod_horaini)::text,
           (d.hod_horafim)::text,
           coalesce((coalesce(d.hod_lotcheckin, m.hom_maxinsc))::int, 0),
           coalesce((d.hod_lotcheckin)::int, 0),
           ((SELECT count(*) FROM dbo.spomovime mv WHERE mv.mov_hodid = d.hod_id AND mv.mov_data::date = p_data::date AND mv.mov_status IS NOT FALSE))::int,
           (p.pro_logo)::uuid,
           coalesce((coalesce(d.hod_duracao_min, (extract(epoch from (d.hod_horafim::time - d.hod_horaini::time)) / 60)::int))::int, 0),
           (m.hom_cprid)::uuid,
           (d.hod_id)::uuid,
           (coalesce(i.ins_qtacumulada, 0) - coalesce(i.ins_qtconsumida, 0))::numeric,
           (i.ins_id)::uuid,
           (t.tax_acumulasessoes)::boolean,
           (p.pro_id)::uuid,
           (t.tax_unidut)::text,
           (t.tax_pt)::boolean,
           (EXISTS (SELECT 1 FROM dbo.spomovime mv WHERE mv.mov_hodid = d.hod_id AND mv.mov_indid = p_ind_id AND mv.mov_data::date = p_data::date AND mv.mov_checkin = 1 AND mv.mov_status IS NOT FALSE))::boolean,
           (EXISTS (SELECT 1 FROM dbo.spomovime mv WHERE mv.mov_hodid = d.hod_id AND mv.mov_indid = p_ind_id AND mv.mov_data::date = p_data::date AND mv.mov_checkin = 2 AND mv.mov_status IS NOT FALSE))::boolean,
           (i.ins_termino)::timestamp,
           (t.tax_id)::uuid,
           (t.tax_abatecheckin)::boolean,
           (CASE WHEN i.ins_id IS NULL THEN 'NAO_PODE_MARCAR' ELSE t.tax_tipo END)::text,
           (t.tax_unidmed)::text,
           (coalesce(t.tax_abateul, false))::boolean,
           coalesce((t.tax_ulvalorminimo)::numeric, 0),
           ((SELECT mv.mov_id FROM dbo.spomovime mv WHERE mv.mov_hodid = d.hod_id AND mv.mov_indid = p_ind_id AND mv.mov_data::date = p_data::date AND mv.mov_status IS NOT FALSE ORDER BY mv.mov_data DESC LIMIT 1))::uuid,
           (p_online IS NOT NULL AND p_online > 0)::boolean,
           (i.ins_dataultdeb)::timestamp,
           (i.ins_inicio)::timestamp,
           (false)::boolean,
           (false)::boolean
    FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
    LEFT JOIN dbo.spocenproj cp ON cp.cpr_id = m.hom_cprid
    LEFT JOIN dbo.spoprojectos p ON p.pro_id = coalesce(d.hod_proid, cp.cpr_proid)
    LEFT JOIN dbo.spocentros c ON c.cen_id = coalesce(m.hom_cenid, cp.cpr_cenid)
    LEFT JOIN dbo.spoindividuos pf ON pf.ind_id = coalesce(d.hod_indid, m.hom_indid)
    LEFT JOIN LATERAL (
        SELECT s.*, EXISTS (SELECT 1 FROM dbo.spoinshorarios h WHERE h.inh_insid = s.ins_id AND h.inh_homid = m.hom_id) AS insh
        FROM dbo.spoinscricoes s
        WHERE p_ind_id IS NOT NULL AND s.ins_indid = p_ind_id AND s.ins_status IS NOT FALSE AND s.ins_jacancelou IS NOT TRUE
          AND s.ins_inicio::date <= p_data::date AND (s.ins_termino IS NULL OR s.ins_termino::date >= p_data::date)
          AND (EXISTS (SELECT 1 FROM dbo.spoinshorarios h WHERE h.inh_insid = s.ins_id AND h.inh_homid = m.hom_id
                        AND (h.inh_inicio IS NULL OR h.inh_inicio::date <= p_data::date) AND (h.inh_termino IS NULL OR h.inh_termino::date >= p_data::date))
               OR (s.ins_cprid = m.hom_cprid AND NOT EXISTS (SELECT 1 FROM dbo.spoinshorarios h WHERE h.inh_insid = s.ins_id)))
        ORDER BY s.ins_inicio DESC LIMIT 1) i ON true
    LEFT JOIN dbo.spotaxas t ON t.tax_id = i.ins_txpid
    WHERE m.hom_status IS NOT FALSE AND d.hod_status IS NOT FALSE AND m.hom_thorid >= 3000
      AND (p_cen_id IS NULL OR coalesce(m.hom_cenid, cp.cpr_cenid) = p_cen_id)
      AND d.hod_diasemana = extract(dow from p_data) + 1
      AND (m.hom_inicio IS NULL OR m.hom_inicio::date <= p_data::date) AND (m.hom_termino IS NULL OR m.hom_termino::date >= p_data::date)
      AND (p_dia_todo IS NOT FALSE OR p_data::date > current_date OR d.hod_horafim >= to_char(localtimestamp, 'HH24:MI'))
      AND (p_selfservice IS NOT TRUE OR m.hom_selfservice IS NOT FALSE)
    ORDER BY d.hod_horaini;
END
$$;

CREATE FUNCTION dbo.spo_selectAulasGrupo(p_cen_id text, p_data timestamp, p_pro_id uuid, p_hom_id uuid, p_mapa_de_aulas boolean) RETURNS TABLE("hom_id" uuid, "hom_descricao" text, "hom_controlovagas" boolean, "hom_maxinsc" int, "hom_vagas" int, "hom_insc_ea" int, "hom_insc_es" int, "hom_nxpsemana" smallint, "hom_overbooking" int, "hod_diasemana" smallint, "hod_horaini" text, "hod_horafim" text, "hod_lotcheckin" int, "hod_lotcheckinonline" int, "hod_id" uuid, "ocupacao_atual" int, "hom_dtmodified" timestamp, "ind_nome" text, "ind_nomecartao" text, "pro_id" uuid, "pro_nome" text, "pro_logo" uuid, "pro_cor" text, "rec_id" uuid, "rec_nome" text, "hom_indid" uuid, "hom_cprid" uuid, "hom_recid" uuid, "hom_status" boolean, "hom_pacote" boolean, "hom_evento" boolean, "hom_thorid" int, "hom_inicio" timestamp, "hom_vitalicio" boolean, "hom_termino" timestamp, "hom_tolant" smallint, "hom_toldep" smallint, "hom_concluido" boolean, "hom_ntecnicos" smallint, "hom_selfservice" boolean, "hom_opinsert" uuid, "hom_dtinsert" timestamp, "hom_opmodified" uuid, "hom_idademin" int, "hom_idademax" int, "hom_leitores" text, "protipo" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- As spo_selectAulas, for group classes; MAPA_DE_AULAS lists every class of the centre that day, whatever the project.
    RETURN QUERY SELECT b.*, NULL::text FROM dbo.spo_aulas_base(p_cen_id, p_data, p_pro_id, p_hom_id, p_mapa_de_aulas) b;
END
$$;

CREATE FUNCTION dbo.spo_UpdateVagas(p_hom_ids text) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Recounts the places of the listed timetables: enrolled = enrolments in force now with that timetable; places left =
    -- maximum minus enrolled.
    UPDATE dbo.spohorarios_master m SET
        hom_insc_ea = x.n, hom_vagas = coalesce(m.hom_maxinsc, 0) - x.n
    FROM (SELECT m2.hom_id, (SELECT count(DISTINCT h.inh_insid) FROM dbo.spoinshorarios h JOIN dbo.spoinscricoes i ON i.ins_id = h.inh_insid
                              WHERE h.inh_homid = m2.hom_id AND i.ins_status IS NOT FALSE AND i.ins_jacancelou IS NOT TRUE
                                AND (h.inh_termino IS NULL OR h.inh_termino >= current_date) AND (i.ins_termino IS NULL OR i.ins_termino >= current_date))::int AS n
          FROM dbo.spohorarios_master m2 WHERE m2.hom_id::text = ANY (string_to_array(replace(p_hom_ids, ' ', ''), ','))) x
    WHERE m.hom_id = x.hom_id;
END
$$;

CREATE FUNCTION dbo.spo_selectDocumentoProximo(p_tdo_empid int, p_tdo_deleg text, p_tdo_codtd text, p_config_numeracao text) RETURNS TABLE("tdo_nproximo" int, "tdo_ultemitido" timestamp, "tdo_ultcripta" text, "tdo_codvalidacaoserieat" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The next number of the series (company, centre, document type): one past the highest issued, with
    -- the last issue date and signature; no row when the series is not configured.
    RETURN QUERY
    SELECT (coalesce((SELECT max(m.cma_numero::int) FROM dbo.spodocumentos_master m
                      WHERE m.cma_empid = p_tdo_empid AND m.cma_centro = p_tdo_deleg AND m.cma_codtd = p_tdo_codtd), 0) + 1)::int,
           (SELECT max(m.cma_dataemi) FROM dbo.spodocumentos_master m
            WHERE m.cma_empid = p_tdo_empid AND m.cma_centro = p_tdo_deleg AND m.cma_codtd = p_tdo_codtd),
           (SELECT m.cma_cripta::text FROM dbo.spodocumentos_master m
            WHERE m.cma_empid = p_tdo_empid AND m.cma_centro = p_tdo_deleg AND m.cma_codtd = p_tdo_codtd
            ORDER BY m.cma_numero::int DESC LIMIT 1),
           td.tdo_codvalidacaoserieat::text
    FROM dbo.spotdocumentos td
    WHERE td.tdo_empid = p_tdo_empid AND td.tdo_deleg = p_tdo_deleg AND td.tdo_codtd = p_tdo_codtd
    LIMIT 1;
END $$;

CREATE FUNCTION dbo.spo_updateInscricaoRenovacao(p_user_id uuid, p_ins_id uuid, p_tax_id uuid, p_tax_unidmedren text, p_data_inicio timestamp, p_renovada text) RETURNS TABLE("estado" int, "hom_id" uuid, "hom_descricao" text, "renovada" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
    o dbo.spoinscricoes;
    v_ins uuid := gen_random_uuid();
BEGIN
    -- Renews an enrolment from p_data_inicio with fee p_tax_id for as long as the old one lasted: a copy with the
    -- new dates, the old one marked renewed, and the timetables carried over (one row each). Out value: Renovada
    -- (the new enrolment's id, column renovada).
    SELECT * INTO o FROM dbo.spoinscricoes WHERE ins_id = p_ins_id;
    IF NOT FOUND THEN
        RETURN QUERY SELECT 1, NULL::uuid, NULL::text, NULL::text;
        RETURN;
    END IF;
    o.ins_renovoude := o.ins_id; o.ins_id := v_ins; o.ins_txpid := coalesce(p_tax_id, o.ins_txpid);
    o.ins_termino := p_data_inicio + (o.ins_termino - o.ins_inicio); o.ins_inicio := p_data_inicio;
    o.ins_dataultdeb := p_data_inicio - interval '1 day'; o.ins_pago := 0; o.ins_npagam := 0; o.ins_nperiodos := 0; o.ins_japago := 0; o.ins_jarenovou := 0;
    o.ins_jacancelou := false; o.ins_cancelarem := NULL; o.ins_opinsert := p_user_id; o.ins_dtinsert := localtimestamp;
    o.ins_opmodified := p_user_id; o.ins_dtmodified := localtimestamp;
    INSERT INTO dbo.spoinscricoes SELECT o.*;
    UPDATE dbo.spoinscricoes SET ins_jarenovou = 1, ins_opmodified = p_user_id, ins_dtmodified = localtimestamp WHERE ins_id = p_ins_id;
    INSERT INTO dbo.spoinshorarios (inh_id, inh_insid, inh_homid, inh_inicio, inh_termino, inh_opinsert, inh_dtinsert, inh_opmodified, inh_dtmodified)
    SELECT gen_random_uuid(), v_ins, h.inh_homid, o.ins_inicio, o.ins_termino, p_user_id, localtimestamp, p_user_id, localtimestamp
    FROM dbo.spoinshorarios h WHERE h.inh_insid = p_ins_id AND (h.inh_termino IS NULL OR h.inh_termino >= p_data_inicio - interval '1 day');
    RETURN QUERY SELECT 0, h.inh_homid, hm.hom_descricao::text, v_ins::text
    FROM dbo.spoinshorarios h LEFT JOIN dbo.spohorarios_master hm ON hm.hom_id = h.inh_homid WHERE h.inh_insid = v_ins;
    IF NOT FOUND THEN
        RETURN QUERY SELECT 0, NULL::uuid, NULL::text, v_ins::text;
    END IF;
END $$;

CREATE FUNCTION dbo.spo_selectEntidade(p_ent_id uuid) RETURNS TABLE("ent_id" uuid, "ent_pais" text, "ent_ncont" text, "ent_logo" uuid, "ent_nome" text, "ent_sigla" text, "ent_contacto" text, "ent_telefone" text, "ent_extensao" text, "ent_email" text, "ent_email1" text, "ent_telefone1" text, "ent_telefone2" text, "ent_morada1" text, "ent_morada2" text, "ent_codpostal" text, "ent_refsdd" text, "ent_nib" text, "ent_refmb" text, "ent_refulmb" text, "ent_segid" int, "ent_datasegid" timestamp, "seg_descricao" text, "ent_estid" int, "ent_dataestado" timestamp, "est_descricao" text, "ent_nfuncionarios" int, "ent_indidgc" uuid, "ent_indiduv" uuid, "ent_refind" uuid, "ent_cenidinsc" text, "ent_cenidreceita" text, "ent_przpagamento" int, "ent_limcredito" numeric, "ent_facebookid" bigint, "ent_notas" text, "ent_msginterna" text, "ent_entregue" boolean, "ent_ulsaldo" numeric, "ent_dataentregue" timestamp, "ent_opentregue" uuid, "ent_bloqueado" boolean, "ent_opbloqueado" uuid, "ent_dtbloqueado" timestamp, "ent_externalid" text, "ent_frmversao" int, "ent_opinsert" uuid, "ent_dtinsert" timestamp, "ent_opmodified" uuid, "ent_dtmodified" timestamp, "saldo" numeric, "saldo_sdd" numeric, "saldo_mb" numeric, "cliente_anos" int, "cliente_meses" int, "membros_act" int, "membros_ass" int, "membros_des" int, "prospects_num" int, "ratio_membros_act" numeric, "ratio_membros_des" numeric, "ratio_prospects" numeric, "contactos_num" int, "contactos_med" numeric, "ent_temdocumentos" boolean, "ent_clonadode" uuid, "ent_recebeagenda" boolean, "ent_emailfacturacao" boolean) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- An entity with its members' counts.
    RETURN QUERY SELECT (e.ent_id)::uuid,
        (e.ent_pais)::text,
        (e.ent_ncont)::text,
        (e.ent_logo)::uuid,
        (e.ent_nome)::text,
        (e.ent_sigla)::text,
        NULL::text,
        (e.ent_telefone)::text,
        NULL::text,
        (e.ent_email)::text,
        (e.ent_email1)::text,
        (e.ent_telefone1)::text,
        NULL::text,
        (e.ent_morada1)::text,
        (e.ent_morada2)::text,
        (e.ent_codpostal)::text,
        (e.ent_refsdd)::text,
        (e.ent_nib)::text,
        (e.ent_refmb)::text,
        (e.ent_refulmb)::text,
        (e.ent_segid)::int,
        NULL::timestamp,
        NULL::text,
        (e.ent_estid)::int,
        (e.ent_dataestado)::timestamp,
        NULL::text,
        NULL::int,
        NULL::uuid,
        NULL::uuid,
        NULL::uuid,
        (e.ent_cenidinsc)::text,
        (e.ent_cenidreceita)::text,
        (e.ent_przpagamento)::int,
        NULL::numeric,
        NULL::bigint,
        NULL::text,
        NULL::text,
        NULL::boolean,
        NULL::numeric,
        NULL::timestamp,
        NULL::uuid,
        NULL::boolean,
        NULL::uuid,
        NULL::timestamp,
        (e.ent_externalid)::text,
        NULL::int,
        (e.ent_opinsert)::uuid,
        (e.ent_dtinsert)::timestamp,
        (e.ent_opmodified)::uuid,
        (e.ent_dtmodified)::timestamp,
        NULL::numeric,
        NULL::numeric,
        NULL::numeric,
        NULL::int,
        NULL::int,
        NULL::int,
        NULL::int,
        NULL::int,
        NULL::int,
        NULL::numeric,
        NULL::numeric,
        NULL::numeric,
        NULL::int,
        NULL::numeric,
        (EXISTS (SELECT 1 FROM dbo.spodocumentos_master m WHERE m.cma_entid = e.ent_id))::boolean,
        NULL::uuid,
        NULL::boolean,
        NULL::boolean
    FROM dbo.spoentidades e WHERE e.ent_id = p_ent_id;
END $$;

CREATE FUNCTION dbo.spo_selectEmpresa(p_emp_id int) RETURNS TABLE("emp_id" int, "emp_companyname" text, "emp_businessname" text, "emp_taxregistrationcountry" text, "emp_taxregistrationnumber" text, "emp_buildingnumber" text, "emp_streetname" text, "emp_addressdetail" text, "emp_city" text, "emp_postalcode" text, "emp_region" text, "emp_country" text, "emp_currencycode" text, "emp_productcompanytaxid" text, "emp_softwarecertificatenumber" text, "emp_productid" text, "emp_productversion" text, "emp_conservatorycity" text, "emp_conservatorynumber" text, "emp_capital" numeric, "emp_headercomment" text, "emp_telephone" text, "emp_fax" text, "emp_email" text, "emp_website" text, "emp_latitude" numeric, "emp_longitude" numeric, "emp_obs" text, "emp_tipoterceiro" text, "emp_entid" uuid, "emp_opmodified" uuid, "emp_dtmodified" timestamp, "emp_telephoneinfo" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- A company.
    RETURN QUERY SELECT (e.emp_id)::int,
        (e.emp_companyname)::text,
        (e.emp_businessname)::text,
        (e.emp_taxregistrationcountry)::text,
        (e.emp_taxregistrationnumber)::text,
        (e.emp_buildingnumber)::text,
        (e.emp_streetname)::text,
        (e.emp_addressdetail)::text,
        (e.emp_city)::text,
        (e.emp_postalcode)::text,
        (e.emp_region)::text,
        (e.emp_country)::text,
        (e.emp_currencycode)::text,
        (e.emp_productcompanytaxid)::text,
        (e.emp_softwarecertificatenumber)::text,
        (e.emp_productid)::text,
        (e.emp_productversion)::text,
        (e.emp_conservatorycity)::text,
        (e.emp_conservatorynumber)::text,
        (e.emp_capital)::numeric,
        (e.emp_headercomment)::text,
        (e.emp_telephone)::text,
        (e.emp_fax)::text,
        (e.emp_email)::text,
        (e.emp_website)::text,
        (e.emp_latitude)::numeric,
        (e.emp_longitude)::numeric,
        (e.emp_obs)::text,
        (e.emp_tipoterceiro)::text,
        (e.emp_entid)::uuid,
        (e.emp_opmodified)::uuid,
        (e.emp_dtmodified)::timestamp,
        (e.emp_telephoneinfo)::text FROM dbo.empresa e WHERE e.emp_id = p_emp_id;
END $$;

CREATE FUNCTION dbo.spo_contrato(p_ind_id uuid, p_ins_id uuid) RETURNS TABLE("contrato" int, "inu_rverde" boolean, "inicio_contrato" timestamp, "car_visnum" int, "car_visstr" text, "seg_descricao" text, "ind_nome" text, "ind_nomecartao" text, "ifo_foto" bytea, "sex_descricao" text, "ecv_descricao" text, "ind_ncont" text, "ind_doctipo" int, "doc_descricao" text, "ind_docnum" text, "ind_docdata" timestamp, "ind_doclocal" text, "ind_titular" text, "ind_nib" text, "ind_refsdd" text, "nome_banco" text, "agencia" text, "entidadecredora" text, "bic_banco" text, "ind_profissao" text, "ind_entidade" text, "ind_telemovel1" text, "ind_telemovel2" text, "ind_telurgencia" text, "ind_enceducacao" text, "ind_email" text, "ind_email1" text, "tax_nxpmes" smallint, "nxpmes_ext" text, "tax_nxpsemana" smallint, "nxpsemana_ext" text, "validade" text, "ins_valor" numeric, "ins_valor_ext" text, "tax_duracao" int, "tax_unidmedren" text, "tax_unidmed" text, "pro_nome" text, "tax_descricao" text, "cen_descricao" text, "cen_local" text, "ind_morada1" text, "ind_morada2" text, "ind_codpostal" text, "cp_descricao" text, "ind_dtnasc" timestamp, "idade" int, "ind_socion" int, "ind_sociol" text, "ins_contrato" int, "pai_descricao" text, "con_descricao" text, "car_chave" text, "ins_preco" numeric, "ins_inicio" timestamp, "ins_termino" timestamp, "docu_nomeficheirocomextensao" text, "dia" int, "mes" text, "mes_int" int, "ano" int, "pt_nome" text, "pt_morada" text, "pt_localidade" text, "pt_ncont" text, "pt_bitipo" int, "pt_bi" text, "pt_biemi" timestamp, "pt_doclocal" text, "emp_companyname" text, "emp_businessname" text, "emp_streetname" text, "emp_taxregistrationnumber" text, "emp_buildingnumber" text, "emp_addressdetail" text, "emp_city" text, "emp_country" text, "emp_productcompanytaxid" text, "emp_conservatorycity" text, "emp_conservatorynumber" text, "emp_capital" numeric, "emp_headercomment" text, "ins_joia" int, "emp_postalcode" text, "emp_currencycode" text, "emp_telephone" text, "emp_telephoneinfo" text, "hom_descricao" text, "ind_adicional1" text, "emp_companyname1" text, "emp_businessname1" text, "emp_streetname1" text, "emp_taxregistrationnumber1" text, "emp_buildingnumber1" text, "emp_addressdetail1" text, "emp_city1" text, "emp_country1" text, "emp_productcompanytaxid1" text, "emp_conservatorycity1" text, "emp_conservatorynumber1" text, "emp_capital1" numeric, "emp_headercomment1" text, "emp_postalcode1" text, "emp_currencycode1" text, "emp_telefphone1" text, "emp_telefphoneinfo1" text, "ind_idsaft" int, "ind_pais" text, "ind_colaborador" boolean, "ind_user" boolean, "ind_facebookid" bigint, "ind_externalid" text, "ind_sexo" text, "ind_estcivil" text, "ind_refmb" text, "ind_refulmb" text, "ind_datasegid" timestamp, "ind_estado" int, "ind_dataestado" timestamp, "ind_disc" text, "ind_pontos" int, "ind_ulsaldo" numeric, "ind_ultvisita" timestamp, "ind_formaentrada" int, "ind_redesocial" text, "ind_termoresp" boolean, "ind_termorespvalidade" timestamp, "ind_cenidinsc" text, "ind_cenidreceita" text, "ind_notas" text, "ind_msginterna" text, "ind_entregue" boolean, "ind_dataentregue" timestamp, "ind_bloqueado" boolean, "ind_dtproxcontacto" timestamp, "ind_contacnt" text, "ind_contacntadicional" text, "ind_recebemail" boolean, "tecnico" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The data a member's contract for an enrolment prints: member, enrolment, fee, activity, centre, company.
    -- The columns the result type holds as not null (INU_RVERDE, IND_DOCDATA, IND_SOCION, INS_CONTRATO, PT_BIEMI, INS_JOIA, IND_IDSAFT) never come back null.
    RETURN QUERY SELECT (s.ins_contrato)::int,
        coalesce((SELECT u.inu_rverde FROM dbo.spoindusers u WHERE u.inu_indid = i.ind_id LIMIT 1), false),
        (s.ins_inicio)::timestamp,
        NULL::int,
        NULL::text,
        NULL::text,
        (i.ind_nome)::text,
        (i.ind_nomecartao)::text,
        NULL::bytea,
        NULL::text,
        NULL::text,
        (i.ind_ncont)::text,
        NULL::int,
        NULL::text,
        (i.ind_docnum)::text,
        '1900-01-01'::timestamp,
        NULL::text,
        (i.ind_titular)::text,
        (i.ind_nib)::text,
        (i.ind_refsdd)::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        (i.ind_profissao)::text,
        NULL::text,
        (i.ind_telemovel1)::text,
        (i.ind_telemovel2)::text,
        (i.ind_telurgencia)::text,
        (i.ind_enceducacao)::text,
        (i.ind_email)::text,
        (i.ind_email1)::text,
        (t.tax_nxpmes)::smallint,
        NULL::text,
        (t.tax_nxpsemana)::smallint,
        NULL::text,
        NULL::text,
        (s.ins_preco)::numeric,
        NULL::text,
        (t.tax_duracao)::int,
        (t.tax_unidmedren)::text,
        (t.tax_unidmed)::text,
        (p.pro_nome)::text,
        (t.tax_descricao)::text,
        (cen.cen_descricao)::text,
        NULL::text,
        (i.ind_morada1)::text,
        (i.ind_morada2)::text,
        (i.ind_codpostal)::text,
        NULL::text,
        (i.ind_dtnasc)::timestamp,
        (extract(year FROM age(current_date, i.ind_dtnasc)))::int,
        coalesce(i.ind_socion, 0)::int,
        (i.ind_sociol)::text,
        coalesce(s.ins_contrato, 0)::int,
        NULL::text,
        NULL::text,
        NULL::text,
        (s.ins_preco)::numeric,
        (s.ins_inicio)::timestamp,
        (s.ins_termino)::timestamp,
        NULL::text,
        (extract(day FROM current_date))::int,
        NULL::text,
        (extract(month FROM current_date))::int,
        (extract(year FROM current_date))::int,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::int,
        NULL::text,
        '1900-01-01'::timestamp,
        NULL::text,
        (e.emp_companyname)::text,
        (e.emp_businessname)::text,
        (e.emp_streetname)::text,
        (e.emp_taxregistrationnumber)::text,
        (e.emp_buildingnumber)::text,
        (e.emp_addressdetail)::text,
        (e.emp_city)::text,
        (e.emp_country)::text,
        (e.emp_productcompanytaxid)::text,
        (e.emp_conservatorycity)::text,
        (e.emp_conservatorynumber)::text,
        (e.emp_capital)::numeric,
        (e.emp_headercomment)::text,
        0,
        (e.emp_postalcode)::text,
        (e.emp_currencycode)::text,
        (e.emp_telephone)::text,
        (e.emp_telephoneinfo)::text,
        NULL::text,
        (i.ind_adicional1)::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::numeric,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        NULL::text,
        0,
        (i.ind_pais)::text,
        (i.ind_colaborador)::boolean,
        (i.ind_user)::boolean,
        NULL::bigint,
        (i.ind_externalid)::text,
        (i.ind_sexo)::text,
        (i.ind_estcivil)::text,
        (i.ind_refmb)::text,
        (i.ind_refulmb)::text,
        NULL::timestamp,
        (i.ind_estado)::int,
        (i.ind_dataestado)::timestamp,
        (i.ind_disc)::text,
        NULL::int,
        (i.ind_ulsaldo)::numeric,
        NULL::timestamp,
        NULL::int,
        NULL::text,
        (i.ind_termoresp)::boolean,
        (i.ind_termorespvalidade)::timestamp,
        (i.ind_cenidinsc)::text,
        (i.ind_cenidreceita)::text,
        NULL::text,
        (i.ind_msginterna)::text,
        NULL::boolean,
        NULL::timestamp,
        (i.ind_bloqueado)::boolean,
        NULL::timestamp,
        NULL::text,
        NULL::text,
        NULL::boolean,
        NULL::text
    FROM dbo.spoinscricoes s
    JOIN dbo.spoindividuos i ON i.ind_id = coalesce(p_ind_id, s.ins_indid)
    LEFT JOIN dbo.spotaxas t ON t.tax_id = s.ins_txpid
    LEFT JOIN dbo.spocenproj c ON c.cpr_id = s.ins_cprid
    LEFT JOIN dbo.spoprojectos p ON p.pro_id = c.cpr_proid
    LEFT JOIN dbo.spocentros cen ON cen.cen_id = c.cpr_cenid
    LEFT JOIN dbo.empresa e ON e.emp_id = coalesce(cen.cen_empid, 1)
    WHERE s.ins_id = p_ins_id;
END $$;

CREATE FUNCTION dbo.spo_selectProfissionalHorariosCheckin(p_cen_id text, p_tec_id uuid, p_data timestamp, p_todos boolean) RETURNS TABLE("tmp_id" uuid, "tmp_homid" uuid, "tmp_homdescricao" text, "tmp_pronivelhierarquia" int, "tmp_prohierarquia" uuid, "tmp_proid" uuid, "tmp_pronome" text, "tmp_cendescricao" text, "tmp_apaga" boolean, "tmp_dahora" text, "tmp_ahora" text, "tmp_prologo" uuid, "tmp_duracaomedia" int, "tmp_cprid" uuid, "tmp_hodid" uuid, "tmp_hodhodid" uuid, "tmp_marcado" boolean, "tmp_ntecnicosmarcados" smallint, "tmp_marcadoprofid" uuid, "tmp_marcadoprofnome" text, "tmp_marcadoprofnomecar" text, "tmp_procafd" boolean, "tmp_certificado" int, "tmp_profid" uuid, "tmp_profidsubstituido" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The class slots of a centre on DATA that professional TEC_ID gives (all professionals' when TODOS), with whether his
    -- attendance is already recorded.
    RETURN QUERY SELECT (d.hod_id)::uuid,
           (m.hom_id)::uuid,
           (m.hom_descricao)::text,
           (p.pro_nivelhierarquia)::int,
           (p.pro_hierarquia)::uuid,
           (p.pro_id)::uuid,
           (p.pro_nome)::text,
           (c.cen_descricao)::text,
           (false)::boolean,
           (d.hod_horaini)::text,
           (d.hod_horafim)::text,
           (p.pro_logo)::uuid,
           (d.hod_duracao_min)::int,
           (m.hom_cprid)::uuid,
           (d.hod_id)::uuid,
           NULL::uuid,
           (mv.mov_id IS NOT NULL)::boolean,
           ((mv.mov_id IS NOT NULL)::int)::smallint,
           (mv.mov_profid)::uuid,
           (pm.ind_nome)::text,
           (pm.ind_nomecartao)::text,
           (p.pro_procafdmandatorio)::boolean,
           NULL::int,
           (coalesce(d.hod_indid, m.hom_indid))::uuid,
           (mv.mov_substituido)::uuid
    FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
    LEFT JOIN dbo.spocenproj cp ON cp.cpr_id = m.hom_cprid
    LEFT JOIN dbo.spoprojectos p ON p.pro_id = coalesce(d.hod_proid, cp.cpr_proid)
    LEFT JOIN dbo.spocentros c ON c.cen_id = coalesce(m.hom_cenid, cp.cpr_cenid)
    LEFT JOIN LATERAL (SELECT x.* FROM dbo.spomovime x WHERE x.mov_hodid = d.hod_id AND x.mov_profid IS NOT NULL AND x.mov_data::date = p_data::date
                       AND x.mov_status IS NOT FALSE ORDER BY x.mov_data LIMIT 1) mv ON true
    LEFT JOIN dbo.spoindividuos pm ON pm.ind_id = mv.mov_profid
    WHERE m.hom_status IS NOT FALSE AND d.hod_status IS NOT FALSE AND m.hom_thorid >= 3000
      AND (p_cen_id IS NULL OR coalesce(m.hom_cenid, cp.cpr_cenid) = p_cen_id)
      AND (p_todos IS TRUE OR coalesce(d.hod_indid, m.hom_indid) = p_tec_id)
      AND d.hod_diasemana = extract(dow from p_data) + 1
      AND (m.hom_inicio IS NULL OR m.hom_inicio::date <= p_data::date) AND (m.hom_termino IS NULL OR m.hom_termino::date >= p_data::date)
    ORDER BY d.hod_horaini;
END
$$;

CREATE FUNCTION dbo.spo_insertProfissionalCheckin(p_ins_id uuid, p_mov_carnumero int, p_mov_indid uuid, p_mov_profid uuid, p_mov_data timestamp, p_mov_dmsgcod text, p_mov_scaidentity int, p_mov_disid int, p_mov_sentido text, p_mov_cenid text, p_mov_cprid uuid, p_mov_homid uuid, p_mov_hodid uuid, p_mov_duracao int, p_mov_manual boolean, p_mov_emdivida numeric, p_mov_sesssaldo numeric, p_mov_sessconsumo numeric, p_mov_ulsaldo numeric, p_mov_ulconsumo numeric, p_mov_ponsaldo int, p_mov_ponconsumo int, p_mov_sdd boolean, p_mov_empresa boolean, p_mov_motivo text, p_mov_msgdisid int, p_mov_opinsert uuid, p_mov_substituido uuid, p_mov_id uuid) RETURNS TABLE("result" int, "mov_id" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_id uuid := coalesce(p_mov_id, gen_random_uuid());
BEGIN
    -- Records a professional's attendance at a class slot (spomovime with the professional, and whom he stood in for).
    -- MOV_ID is an output parameter taken here as input (see the header).
    INSERT INTO dbo.spomovime (mov_id, mov_status, mov_carnumero, mov_indid, mov_insid, mov_profid, mov_substituido, mov_data, mov_dmsgcod, mov_scaidentity,
        mov_disid, mov_sentido, mov_cenid, mov_cprid, mov_homid, mov_hodid, mov_checkin, mov_duracao, mov_manual, mov_emdivida, mov_sesssaldo, mov_sessconsumo,
        mov_ulsaldo, mov_ulconsumo, mov_ponsaldo, mov_ponconsumo, mov_sdd, mov_empresa, mov_motivo, mov_msgdisid, mov_opinsert, mov_dtinsert, mov_opmodified, mov_dtmodified)
    VALUES (v_id, true, p_mov_carnumero, p_mov_indid, p_ins_id, p_mov_profid, p_mov_substituido, coalesce(p_mov_data, localtimestamp), p_mov_dmsgcod, p_mov_scaidentity,
        p_mov_disid, p_mov_sentido, p_mov_cenid, p_mov_cprid, p_mov_homid, p_mov_hodid, 1, p_mov_duracao, p_mov_manual, p_mov_emdivida, p_mov_sesssaldo, p_mov_sessconsumo,
        p_mov_ulsaldo, p_mov_ulconsumo, p_mov_ponsaldo, p_mov_ponconsumo, p_mov_sdd, p_mov_empresa, p_mov_motivo, p_mov_msgdisid, p_mov_opinsert, now(), p_mov_opinsert, now());
    RETURN QUERY SELECT 0, v_id;
END
$$;

CREATE FUNCTION dbo.spo_selectControloDeAcessos(p_identificador text, p_serverid int, p_deviceid int, p_msgdisid int, p_cenid text, p_npassback smallint, p_sentido text, p_validapassback boolean, p_controloponto boolean, p_data timestamp, p_operador uuid, p_manual boolean, p_projeto uuid) RETURNS TABLE("mov_dmsgcod" text, "mov_data" timestamp, "cartao" text, "ind_id" uuid, "ind_nome" text, "mov_sentido" text, "mov_sesssaldo" numeric, "mov_sessconsumo" numeric, "mov_ulsaldo" numeric, "mov_ulconsumo" numeric, "mov_ponsaldo" int, "mov_ponconsumo" int, "pro_nome" text, "ind_msginterna" text, "ind_estado" int, "ind_foto" uuid, "mov_emdivida" numeric, "mov_insid" uuid, "mov_disid" int, "ind_dtnasc" timestamp, "mov_id" uuid, "mov_toalhas" smallint, "mov_cacifo" int, "mov_cenid" text, "tax_descricao" text, "ins_qtconsumida" int, "ins_qtacumulada" int, "acompanhante" boolean, "hom_descricao" text, "ins_dataultdeb" timestamp) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_ind uuid; v_car text; v_ins uuid; v_msg text; v_id uuid := gen_random_uuid(); v_dt timestamp := coalesce(p_data, localtimestamp);
BEGIN
    -- Access control at a reader: finds the member by card number/barcode/key (or member number); lets him in (OK) when he
    -- has an enrolment in force at the centre (of the project, when given) and is not blocked, else refuses with a code;
    -- records the movement and returns it with the member's data.
    SELECT c.car_indid, c.car_numero::text INTO v_ind, v_car FROM dbo.spocartoes c
    WHERE c.car_status IS NOT FALSE AND (c.car_numero::text = p_identificador OR c.car_codbarras = p_identificador OR c.car_chave = p_identificador)
    ORDER BY c.car_dtinsert DESC LIMIT 1;
    IF v_ind IS NULL THEN
        SELECT ind_id INTO v_ind FROM dbo.spoindividuos WHERE ind_socion::text = p_identificador LIMIT 1;
    END IF;
    IF v_ind IS NULL THEN
        v_msg := 'CARTAO_INVALIDO';
    ELSIF EXISTS (SELECT 1 FROM dbo.spoindividuos WHERE ind_id = v_ind AND ind_bloqueado IS TRUE) THEN
        v_msg := 'BLOQUEADO';
    ELSE
        SELECT i.ins_id INTO v_ins FROM dbo.spoinscricoes i LEFT JOIN dbo.spocenproj cp ON cp.cpr_id = i.ins_cprid
        WHERE i.ins_indid = v_ind AND i.ins_status IS NOT FALSE AND i.ins_jacancelou IS NOT TRUE
          AND i.ins_inicio <= v_dt AND (i.ins_termino IS NULL OR i.ins_termino::date >= v_dt::date)
          AND (p_cenid IS NULL OR cp.cpr_cenid = p_cenid) AND (p_projeto IS NULL OR cp.cpr_proid = p_projeto)
        ORDER BY i.ins_inicio DESC LIMIT 1;
        v_msg := CASE WHEN v_ins IS NULL THEN 'SEM_INSCRICAO' ELSE 'OK' END;
    END IF;
    INSERT INTO dbo.spomovime (mov_id, mov_status, mov_carnumero, mov_indid, mov_insid, mov_data, mov_dmsgcod, mov_scaidentity, mov_disid, mov_sentido,
        mov_cenid, mov_checkin, mov_manual, mov_msgdisid, mov_opinsert, mov_dtinsert, mov_opmodified, mov_dtmodified)
    VALUES (v_id, v_msg = 'OK', CASE WHEN v_car ~ '^[0-9]+$' THEN v_car::int END, v_ind, v_ins, v_dt, v_msg, p_serverid, p_deviceid, coalesce(p_sentido, 'E'),
        p_cenid, 1, p_manual, p_msgdisid, p_operador, now(), p_operador, now());
    RETURN QUERY SELECT mv.mov_dmsgcod,
           mv.mov_data,
           (v_car)::text,
           ind.ind_id,
           ind.ind_nome,
           mv.mov_sentido,
           mv.mov_sesssaldo,
           mv.mov_sessconsumo,
           mv.mov_ulsaldo,
           mv.mov_ulconsumo,
           mv.mov_ponsaldo,
           mv.mov_ponconsumo,
           (p.pro_nome)::text,
           ind.ind_msginterna,
           ind.ind_estado,
           ind.ind_foto,
           mv.mov_emdivida,
           mv.mov_insid,
           mv.mov_disid,
           ind.ind_dtnasc,
           mv.mov_id,
           (0)::smallint,
           mv.mov_cacifo,
           mv.mov_cenid,
           t.tax_descricao,
           (coalesce(i.ins_qtconsumida, 0))::int,
           (coalesce(i.ins_qtacumulada, 0))::int,
           (false)::boolean,
           NULL::text,
           (i.ins_dataultdeb)::timestamp
    FROM dbo.spomovime mv LEFT JOIN dbo.spoindividuos ind ON ind.ind_id = mv.mov_indid LEFT JOIN dbo.spoinscricoes i ON i.ins_id = mv.mov_insid
    LEFT JOIN dbo.spotaxas t ON t.tax_id = i.ins_txpid LEFT JOIN dbo.spocenproj cp ON cp.cpr_id = i.ins_cprid LEFT JOIN dbo.spoprojectos p ON p.pro_id = cp.cpr_proid
    WHERE mv.mov_id = v_id;
END
$$;

CREATE FUNCTION dbo.spo_selectNumPeriodosInscricao(p_datadividas timestamp, p_insid uuid, p_insinicio timestamp, p_instermino timestamp, p_insultdeb timestamp, p_ins_nperiodos numeric, p_ins_npagam int, p_ins_jacancelou boolean, p_ins_cancelarem timestamp, p_ins_datatransferencia timestamp, p_ins_tipo text, p_taxtipo text, p_taxunidmed text, p_ndias smallint, p_spoproporcionalini boolean, p_spoproporcionalformaini text, p_dia1ini int, p_perc1ini numeric, p_dia2ini int, p_perc2ini numeric, p_dia3ini int, p_perc3ini numeric, p_dia4ini int, p_perc4ini numeric, p_spoproporcionalfim boolean, p_spoproporcionalformafim text, p_dia1fim int, p_perc1fim numeric, p_dia2fim int, p_perc2fim numeric, p_dia3fim int, p_perc3fim numeric, p_dia4fim int, p_perc4fim numeric, p_ins_japago numeric, p_tax_unidmedren text, p_tax_quant numeric, p_tax_fixos boolean, p_tax_per01 numeric, p_tax_qtpost01 numeric, p_tax_fixo01 int, p_tax_per02 numeric, p_tax_qtpost02 numeric, p_tax_fixo02 int, p_tax_per03 numeric, p_tax_qtpost03 numeric, p_tax_fixo03 int, p_tax_per04 numeric, p_tax_qtpost04 numeric, p_tax_fixo04 int, p_tax_per05 numeric, p_tax_qtpost05 numeric, p_tax_fixo05 int, p_tax_per06 numeric, p_tax_qtpost06 numeric, p_tax_fixo06 int, p_tax_per07 numeric, p_tax_qtpost07 numeric, p_tax_fixo07 int, p_tax_per08 numeric, p_tax_qtpost08 numeric, p_tax_fixo08 int, p_tax_per09 numeric, p_tax_qtpost09 numeric, p_tax_fixo09 int, p_tax_per10 numeric, p_tax_qtpost10 numeric, p_tax_fixo10 int, p_tax_per11 numeric, p_tax_qtpost11 numeric, p_tax_fixo11 int, p_tax_per12 numeric, p_tax_qtpost12 numeric, p_tax_fixo12 int, p_epo_inicio timestamp, p_epo_termino timestamp) RETURNS TABLE("nperiodos" numeric) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
    v_ini timestamp := coalesce(p_insultdeb + interval '1 day', p_insinicio);
    v_fim timestamp := least(coalesce(p_datadividas, localtimestamp), coalesce(p_instermino, 'infinity'),
        coalesce(CASE WHEN p_ins_jacancelou THEN p_ins_cancelarem END, 'infinity'), coalesce(p_ins_datatransferencia, 'infinity'));
BEGIN
    -- Periods of an enrolment still to bill up to the debts date: calendar months for a monthly fee, days over
    -- tax_ndias for a fee of n days, else one while anything is left.
    IF v_ini IS NULL OR v_fim < v_ini THEN
        RETURN QUERY SELECT 0::numeric;
    ELSIF upper(coalesce(p_taxunidmed, '')) IN ('M', 'MES', 'MENSAL') THEN
        RETURN QUERY SELECT ((extract(year FROM v_fim) - extract(year FROM v_ini)) * 12 + extract(month FROM v_fim) - extract(month FROM v_ini) + 1)::numeric;
    ELSIF coalesce(p_ndias, 0) > 0 THEN
        RETURN QUERY SELECT ceil((v_fim::date - v_ini::date + 1)::numeric / p_ndias);
    ELSE
        RETURN QUERY SELECT 1::numeric;
    END IF;
END $$;

CREATE FUNCTION dbo.spo_updateDividasInscricoes(p_insid uuid, p_taxid uuid, p_cprid uuid, p_indid uuid, p_entid uuid, p_anomes text, p_valoract numeric, p_recalcular boolean, p_inicializar boolean) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    -- Keeps the debt of an enrolment's period (anomes): p_inicializar clears the enrolment's rows first; the
    -- period's row gets p_valoract (a new row when there is none).
    IF coalesce(p_inicializar, false) THEN
        DELETE FROM dbo.spoDividasInscricoes WHERE din_insid = p_insid;
    END IF;
    IF p_anomes IS NOT NULL THEN
        UPDATE dbo.spoDividasInscricoes SET din_valorperiodo = p_valoract, din_datacalculo = localtimestamp, din_status = true
        WHERE din_insid = p_insid AND din_anomes = p_anomes;
        IF NOT FOUND THEN
            INSERT INTO dbo.spoDividasInscricoes (din_id, din_status, din_insid, din_taxid, din_cprid, din_indid, din_entid, din_anomes,
                din_anomesdivida, din_datacalculo, din_valorperiodo)
            VALUES (gen_random_uuid(), true, p_insid, p_taxid, p_cprid, p_indid, p_entid, p_anomes, p_anomes, localtimestamp, p_valoract);
        END IF;
    END IF;
END $$;

CREATE FUNCTION dbo.spo_selectHorarioFuncionamento(p_tipo text, p_rec_id uuid, p_cen_id text, p_tax_id uuid, p_pro_id uuid, p_hom_id uuid, p_cpr_id uuid, p_data timestamp) RETURNS TABLE("hom_id" uuid, "hom_cenid" text, "hom_recid" uuid, "hom_indid" uuid, "hom_taxid" uuid, "hom_thorid" int, "hom_descricao" text, "hom_controlovagas" boolean, "hom_maxinsc" int, "hom_overbooking" int, "hom_inicio" timestamp, "hom_vitalicio" boolean, "hom_duracaomedia" int, "hom_termino" timestamp, "hom_tolant" smallint, "hom_toldep" smallint, "hom_concluido" boolean, "hom_ntecnicos" smallint, "hom_status" boolean, "hom_uteid" uuid, "hom_grpid" uuid, "hom_insid" uuid, "hom_cprid" uuid, "hom_pacote" boolean, "hom_evento" boolean, "hom_lt" boolean, "hom_ulivre" boolean, "hom_idmarcacao" text, "hom_nxpsemana" smallint, "hom_selfservice" boolean, "hom_opinsert" uuid, "hom_dtinsert" timestamp, "hom_opmodified" uuid, "hom_dtmodified" timestamp, "rec_nome" text, "hod_id" uuid, "hod_recid" uuid, "hod_dataini" timestamp, "hod_datafim" timestamp, "hod_diasemana" smallint, "hod_horaini" text, "hod_horafim" text, "hod_lotcheckin" int, "hod_duracao_min" int, "hod_hodid" uuid, "hod_status" boolean, "hod_estado" boolean, "hod_obs" text, "hod_obsanu" text, "hod_opinsert" uuid, "hod_dtinsert" timestamp, "hod_opmodified" uuid, "hod_dtmodified" timestamp, "master_ins" text, "master_upd" text, "detalhe_ins" text, "detalhe_upd" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The opening hours of a scope (TIPO): R a space, C a centre, E a centre's closures (type 1999), J a centre-project,
    -- T a tax, H one timetable; optionally of a professional (PRO_ID) and in force on DATA.
    RETURN QUERY SELECT m.hom_id,
           m.hom_cenid,
           m.hom_recid,
           m.hom_indid,
           m.hom_taxid,
           m.hom_thorid,
           m.hom_descricao,
           m.hom_controlovagas,
           m.hom_maxinsc,
           m.hom_overbooking,
           m.hom_inicio,
           NULL::boolean,
           (d.hod_duracao_min)::int,
           m.hom_termino,
           NULL::smallint,
           NULL::smallint,
           m.hom_concluido,
           NULL::smallint,
           m.hom_status,
           m.hom_uteid,
           NULL::uuid,
           m.hom_insid,
           m.hom_cprid,
           NULL::boolean,
           m.hom_evento,
           NULL::boolean,
           NULL::boolean,
           m.hom_idmarcacao,
           m.hom_nxpsemana,
           m.hom_selfservice,
           m.hom_opinsert,
           m.hom_dtinsert,
           m.hom_opmodified,
           m.hom_dtmodified,
           r.rec_nome,
           d.hod_id,
           d.hod_recid,
           d.hod_dataini,
           d.hod_datafim,
           d.hod_diasemana,
           d.hod_horaini,
           d.hod_horafim,
           d.hod_lotcheckin,
           d.hod_duracao_min,
           NULL::uuid,
           d.hod_status,
           NULL::boolean,
           d.hod_obs,
           NULL::text,
           d.hod_opinsert,
           d.hod_dtinsert,
           d.hod_opmodified,
           d.hod_dtmodified,
           NULL::text,
           NULL::text,
           NULL::text,
           NULL::text
    FROM dbo.spohorarios_master m JOIN dbo.spohorarios_detalhe d ON d.hod_homid = m.hom_id
    LEFT JOIN dbo.sporecintos r ON r.rec_id = coalesce(d.hod_recid, m.hom_recid)
    WHERE m.hom_status IS NOT FALSE
      AND CASE upper(p_tipo) WHEN 'R' THEN m.hom_recid = p_rec_id AND m.hom_thorid < 1999
                             WHEN 'C' THEN m.hom_cenid = p_cen_id AND m.hom_recid IS NULL AND m.hom_thorid < 1999
                             WHEN 'E' THEN m.hom_cenid = p_cen_id AND m.hom_thorid = 1999
                             WHEN 'J' THEN m.hom_cprid = p_cpr_id
                             WHEN 'T' THEN m.hom_taxid = p_tax_id
                             WHEN 'H' THEN m.hom_id = p_hom_id ELSE false END
      AND (p_pro_id IS NULL OR coalesce(d.hod_indid, m.hom_indid) = p_pro_id)
      AND (p_data IS NULL OR ((m.hom_inicio IS NULL OR m.hom_inicio::date <= p_data::date) AND (m.hom_termino IS NULL OR m.hom_termino::date >= p_data::date)));
END
$$;

CREATE FUNCTION dbo.spo_selectUserCentrosTipoProjetoTaxas(p_iduser uuid, p_cen_ids text, p_pro_id uuid, p_pro_tipos text, p_pro_tipopros text, p_data timestamp, p_tax_id uuid, p_inactivos boolean) RETURNS TABLE("tax_id" uuid, "tax_descricao" text, "tax_status" boolean, "tax_cprid" uuid, "tax_multa" boolean, "tax_propinicio" boolean, "tax_propfim" boolean, "tax_suspensoes" boolean, "tax_descfam" boolean, "tax_descqt" boolean, "tax_tipo" text, "tax_unidmed" text, "tax_unidmedren" text, "tax_acumulasessoes" boolean, "tax_diasvalidade" int, "tax_ndias" int, "tax_renovacao" boolean, "tax_renaut" boolean, "tax_renovapara" uuid, "tax_quant" numeric, "tax_preco" numeric, "tax_ivacod" int, "tax_perciva" numeric, "tax_pontosins" int, "tax_pontosper" int, "tax_pontosren" int, "tax_nxpsemanahor" smallint, "tax_nxpsemana" smallint, "tax_nxpmes" smallint, "tax_promid" uuid, "tax_prominicio" timestamp, "tax_promtermino" timestamp, "tax_fixos" boolean, "tax_per01" numeric, "tax_val01" numeric, "tax_qtpost01" numeric, "tax_valpost01" numeric, "tax_fixo01" smallint, "tax_des01" text, "tax_per02" numeric, "tax_val02" numeric, "tax_qtpost02" numeric, "tax_valpost02" numeric, "tax_fixo02" smallint, "tax_des02" text, "tax_per03" numeric, "tax_val03" numeric, "tax_qtpost03" numeric, "tax_valpost03" numeric, "tax_fixo03" smallint, "tax_des03" text, "tax_per04" numeric, "tax_val04" numeric, "tax_qtpost04" numeric, "tax_valpost04" numeric, "tax_fixo04" smallint, "tax_des04" text, "tax_per05" numeric, "tax_val05" numeric, "tax_qtpost05" numeric, "tax_valpost05" numeric, "tax_fixo05" smallint, "tax_des05" text, "tax_per06" numeric, "tax_val06" numeric, "tax_qtpost06" numeric, "tax_valpost06" numeric, "tax_fixo06" smallint, "tax_des06" text, "tax_per07" numeric, "tax_val07" numeric, "tax_qtpost07" numeric, "tax_valpost07" numeric, "tax_fixo07" smallint, "tax_des07" text, "tax_per08" numeric, "tax_val08" numeric, "tax_qtpost08" numeric, "tax_valpost08" numeric, "tax_fixo08" smallint, "tax_des08" text, "tax_per09" numeric, "tax_val09" numeric, "tax_qtpost09" numeric, "tax_valpost09" numeric, "tax_fixo09" smallint, "tax_des09" text, "tax_per10" numeric, "tax_val10" numeric, "tax_qtpost10" numeric, "tax_valpost10" numeric, "tax_fixo10" smallint, "tax_des10" text, "tax_per11" numeric, "tax_val11" numeric, "tax_qtpost11" numeric, "tax_valpost11" numeric, "tax_fixo11" smallint, "tax_des11" text, "tax_per12" numeric, "tax_val12" numeric, "tax_qtpost12" numeric, "tax_valpost12" numeric, "tax_fixo12" smallint, "tax_des12" text, "pro_tipo" text, "tax_selfservice" boolean, "tax_vending" boolean, "tax_atribuirident" boolean, "tax_bilgrupo" boolean, "tax_teclavenda" text, "bev_id" uuid, "tho_id" uuid, "bev_lotmaximavenda" int, "rec_lotacao" int, "tax_inicio" timestamp, "tax_termino" timestamp, "tax_epoespecial" text, "bev_tmaid" int, "tax_dtmodified" timestamp, "tax_opmodified" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The taxes of the listed centres (comma list), of a project or of projects of the listed types, in force on DATA
    -- (inactive ones too when asked), or the one tax TAX_ID.
    RETURN QUERY SELECT t.tax_id,
           t.tax_descricao,
           t.tax_status,
           t.tax_cprid,
           t.tax_multa,
           t.tax_propinicio,
           t.tax_propfim,
           t.tax_suspensoes,
           t.tax_descfam,
           t.tax_descqt,
           t.tax_tipo,
           t.tax_unidmed,
           t.tax_unidmedren,
           t.tax_acumulasessoes,
           t.tax_diasvalidade,
           t.tax_ndias,
           t.tax_renovacao,
           t.tax_renaut,
           t.tax_renovapara,
           t.tax_quant,
           t.tax_preco,
           t.tax_ivacod,
           t.tax_perciva,
           t.tax_pontosins,
           t.tax_pontosper,
           t.tax_pontosren,
           t.tax_nxpsemanahor,
           t.tax_nxpsemana,
           t.tax_nxpmes,
           t.tax_promid,
           t.tax_prominicio,
           t.tax_promtermino,
           t.tax_fixos,
           t.tax_per01,
           t.tax_val01,
           t.tax_qtpost01,
           t.tax_valpost01,
           t.tax_fixo01,
           t.tax_des01,
           t.tax_per02,
           t.tax_val02,
           t.tax_qtpost02,
           t.tax_valpost02,
           t.tax_fixo02,
           t.tax_des02,
           t.tax_per03,
           t.tax_val03,
           t.tax_qtpost03,
           t.tax_valpost03,
           t.tax_fixo03,
           t.tax_des03,
           t.tax_per04,
           t.tax_val04,
           t.tax_qtpost04,
           t.tax_valpost04,
           t.tax_fixo04,
           t.tax_des04,
           t.tax_per05,
           t.tax_val05,
           t.tax_qtpost05,
           t.tax_valpost05,
           t.tax_fixo05,
           t.tax_des05,
           t.tax_per06,
           t.tax_val06,
           t.tax_qtpost06,
           t.tax_valpost06,
           t.tax_fixo06,
           t.tax_des06,
           t.tax_per07,
           t.tax_val07,
           t.tax_qtpost07,
           t.tax_valpost07,
           t.tax_fixo07,
           t.tax_des07,
           t.tax_per08,
           t.tax_val08,
           t.tax_qtpost08,
           t.tax_valpost08,
           t.tax_fixo08,
           t.tax_des08,
           t.tax_per09,
           t.tax_val09,
           t.tax_qtpost09,
           t.tax_valpost09,
           t.tax_fixo09,
           t.tax_des09,
           t.tax_per10,
           t.tax_val10,
           t.tax_qtpost10,
           t.tax_valpost10,
           t.tax_fixo10,
           t.tax_des10,
           t.tax_per11,
           t.tax_val11,
           t.tax_qtpost11,
           t.tax_valpost11,
           t.tax_fixo11,
           t.tax_des11,
           t.tax_per12,
           t.tax_val12,
           t.tax_qtpost12,
           t.tax_valpost12,
           t.tax_fixo12,
           t.tax_des12,
           p.pro_tipo,
           t.tax_selfservice,
           t.tax_vending,
           t.tax_atribuirident,
           t.tax_bilgrupo,
           t.tax_teclavenda,
           (NULL)::uuid,
           (NULL)::uuid,
           (NULL)::int,
           (NULL)::int,
           t.tax_inicio,
           t.tax_termino,
           t.tax_epoespecial,
           NULL::int,
           t.tax_dtmodified,
           t.tax_opmodified
    FROM dbo.spotaxas t JOIN dbo.spocenproj cp ON cp.cpr_id = t.tax_cprid JOIN dbo.spoprojectos p ON p.pro_id = cp.cpr_proid
    LEFT JOIN dbo.sporecintos r ON false
    WHERE (p_tax_id IS NULL OR t.tax_id = p_tax_id)
      AND (nullif(p_cen_ids, '') IS NULL OR cp.cpr_cenid = ANY (string_to_array(replace(p_cen_ids, ' ', ''), ',')))
      AND (p_pro_id IS NULL OR p.pro_id = p_pro_id)
      AND (nullif(p_pro_tipos, '') IS NULL OR p.pro_tipo = ANY (string_to_array(replace(p_pro_tipos, ' ', ''), ',')))
      AND (nullif(p_pro_tipopros, '') IS NULL OR p.pro_tipoprojecto = ANY (string_to_array(replace(p_pro_tipopros, ' ', ''), ',')))
      AND (p_inactivos IS TRUE OR (t.tax_status IS NOT FALSE AND (p_data IS NULL OR ((t.tax_inicio IS NULL OR t.tax_inicio <= p_data) AND (t.tax_termino IS NULL OR t.tax_termino >= p_data)))))
    ORDER BY t.tax_descricao;
END
$$;

CREATE FUNCTION dbo.spo_insertIndividuoTransferencia(p_iduser uuid, p_ind_id uuid, p_ent_id uuid, p_cpr_id uuid, p_pro_nome text, p_tax_id uuid, p_tax_pontosins int, p_prm_id uuid, p_ins_tipo text, p_ins_inicio timestamp, p_ins_termino timestamp, p_ins_preco numeric, p_ins_quant numeric, p_ins_respindid uuid, p_ins_descod int, p_ins_desperc numeric, p_ins_desfamcod int, p_ins_desfamperc numeric, p_ins_desprocod1 int, p_ins_desproperc1 numeric, p_ins_despronper1 smallint, p_ins_despropon1 int, p_ins_desprocod2 int, p_ins_desproperc2 numeric, p_ins_despronper2 smallint, p_ins_despropon2 int, p_ins_desprocod3 int, p_ins_desproperc3 numeric, p_ins_despronper3 smallint, p_ins_despropon3 int, p_ins_desprocod4 int, p_ins_desproperc4 numeric, p_ins_despronper4 smallint, p_ins_despropon4 int, p_ins_desprocod5 int, p_ins_desproperc5 numeric, p_ins_despronper5 smallint, p_ins_despropon5 int, p_ins_desprocod6 int, p_ins_desproperc6 numeric, p_ins_despronper6 smallint, p_ins_despropon6 int, p_ins_ivacod int, p_ins_ivaperc numeric, p_ins_mpid int, p_ins_sddemissao smallint, p_ins_protemp text, p_ins_percemp numeric, p_ins_respentid uuid, p_ins_docempid int, p_ins_doccentro text, p_ins_doccodtd text, p_ins_docnumero int, p_valor_liquidado numeric, p_ins_dataultdeb timestamp, p_ins_ptindid uuid, p_ins_tsusid int, p_ins_susid uuid, p_ins_susinsid uuid, p_ins_nperiodos numeric, p_ins_npagam int, p_ins_pago smallint, p_ins_renovoude uuid, p_ins_obs text, p_ins_cacifo int, p_ins_old uuid, p_ins_cobrador uuid, p_ind_dtnasc timestamp, p_ind_socion int) RETURNS TABLE("emite_abatimento" boolean, "valor_abatimento" numeric, "valor_acrescimo" numeric, "ins_id" uuid, "retvalue" int) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
    v_ins uuid := gen_random_uuid();
BEGIN
    -- Moves an enrolment (p_ins_old) to a new one: stores the new one and closes the old one as transferred.
    INSERT INTO dbo.spoinscricoes (ins_id, ins_status, ins_japago, ins_qtacumulada, ins_qtconsumida, ins_opinsert, ins_dtinsert, ins_opmodified, ins_dtmodified, ins_tipo, ins_inicio, ins_termino, ins_preco, ins_quant, ins_respindid, ins_descod, ins_desperc, ins_desfamcod, ins_desfamperc, ins_desprocod1, ins_desproperc1, ins_despronper1, ins_despropon1, ins_desprocod2, ins_desproperc2, ins_despronper2, ins_despropon2, ins_desprocod3, ins_desproperc3, ins_despronper3, ins_despropon3, ins_desprocod4, ins_desproperc4, ins_despronper4, ins_despropon4, ins_desprocod5, ins_desproperc5, ins_despronper5, ins_despropon5, ins_desprocod6, ins_desproperc6, ins_despronper6, ins_despropon6, ins_ivacod, ins_ivaperc, ins_mpid, ins_sddemissao, ins_respentid, ins_docempid, ins_doccentro, ins_doccodtd, ins_docnumero, ins_dataultdeb, ins_ptindid, ins_tsusid, ins_susid, ins_susinsid, ins_nperiodos, ins_npagam, ins_pago, ins_renovoude, ins_obs, ins_cacifo, ins_cobrador, ins_indid, ins_entid, ins_cprid, ins_txpid, ins_prmid, ins_insid)
    VALUES (v_ins, true, coalesce(p_valor_liquidado, 0), 0, 0, p_iduser, localtimestamp, p_iduser, localtimestamp, p_ins_tipo, p_ins_inicio, p_ins_termino, p_ins_preco, p_ins_quant, p_ins_respindid, p_ins_descod, p_ins_desperc, p_ins_desfamcod, p_ins_desfamperc, p_ins_desprocod1, p_ins_desproperc1, p_ins_despronper1, p_ins_despropon1, p_ins_desprocod2, p_ins_desproperc2, p_ins_despronper2, p_ins_despropon2, p_ins_desprocod3, p_ins_desproperc3, p_ins_despronper3, p_ins_despropon3, p_ins_desprocod4, p_ins_desproperc4, p_ins_despronper4, p_ins_despropon4, p_ins_desprocod5, p_ins_desproperc5, p_ins_despronper5, p_ins_despropon5, p_ins_desprocod6, p_ins_desproperc6, p_ins_despronper6, p_ins_despropon6, p_ins_ivacod, p_ins_ivaperc, p_ins_mpid, p_ins_sddemissao, p_ins_respentid, p_ins_docempid, p_ins_doccentro, p_ins_doccodtd, p_ins_docnumero, p_ins_dataultdeb, p_ins_ptindid, p_ins_tsusid, p_ins_susid, p_ins_susinsid, p_ins_nperiodos, p_ins_npagam, p_ins_pago, p_ins_renovoude, p_ins_obs, p_ins_cacifo, p_ins_cobrador, p_ind_id, p_ent_id, p_cpr_id, p_tax_id, p_prm_id, p_ins_old);
    UPDATE dbo.spoinscricoes SET ins_jacancelou = true, ins_cancelarem = p_ins_inicio, ins_transferencia = v_ins,
        ins_datatransferencia = p_ins_inicio, ins_opcancelamento = p_iduser, ins_dtcancelamento = localtimestamp,
        ins_opmodified = p_iduser, ins_dtmodified = localtimestamp
    WHERE ins_id = p_ins_old;
    RETURN QUERY SELECT false, 0::numeric, 0::numeric, v_ins, 0;
END $$;

CREATE FUNCTION dbo.spo_updateInscricaoCancelamento(p_iduser uuid, p_ins_id uuid, p_ins_cancelarem timestamp, p_mot_id int, p_mot_divida boolean, p_ins_obs text, p_cancelar boolean, p_ins_transferencia uuid, INOUT "cancelada" boolean) LANGUAGE plpgsql AS $$
BEGIN
    -- Cancels an enrolment from a date (or, p_cancelar false, withdraws the cancellation) and ends its timetables then.
    UPDATE dbo.spoinscricoes SET ins_jacancelou = coalesce(p_cancelar, true),
        ins_cancelarem = CASE WHEN coalesce(p_cancelar, true) THEN p_ins_cancelarem END,
        ins_motid = CASE WHEN coalesce(p_cancelar, true) THEN p_mot_id END,
        ins_opcancelamento = CASE WHEN coalesce(p_cancelar, true) THEN p_iduser END,
        ins_dtcancelamento = CASE WHEN coalesce(p_cancelar, true) THEN localtimestamp END,
        ins_transferencia = coalesce(p_ins_transferencia, ins_transferencia),
        ins_obs = coalesce(p_ins_obs, ins_obs), ins_opmodified = p_iduser, ins_dtmodified = localtimestamp
    WHERE ins_id = p_ins_id;
    cancelada := FOUND;
    IF cancelada AND coalesce(p_cancelar, true) THEN
        UPDATE dbo.spoinshorarios SET inh_termino = p_ins_cancelarem, inh_opmodified = p_iduser, inh_dtmodified = localtimestamp
        WHERE inh_insid = p_ins_id AND (inh_termino IS NULL OR inh_termino > p_ins_cancelarem);
    END IF;
END $$;

CREATE FUNCTION dbo.spo_WS_selectProjectoTaxas(p_cen_ids text, p_pro_id uuid, p_tax_id uuid, p_seg_id int, p_ind_id uuid, p_data timestamp, p_idade int) RETURNS TABLE("tax_id" uuid, "tax_idsaft" int, "tax_descricao" text, "tax_status" boolean, "tax_obrigatoria" boolean, "tax_seguro" boolean, "tax_cprid" uuid, "tax_multa" boolean, "tax_propinicio" boolean, "tax_propfim" boolean, "tax_suspensoes" boolean, "tax_descfam" boolean, "tax_descqt" boolean, "tax_recprincipal" boolean, "tax_inicio" timestamp, "tax_termino" timestamp, "tax_tipo" text, "tax_unidmed" text, "tax_unidmedren" text, "tax_epoespecial" text, "tax_acumulasessoes" boolean, "tax_acumsessoesren" boolean, "tax_diasvalidade" int, "tax_todoscentros" boolean, "tax_ndias" int, "tax_renovacao" boolean, "tax_renaut" boolean, "tax_renovapara" uuid, "tax_quant" numeric, "tax_preco" numeric, "tax_ivacod" int, "tax_perciva" numeric, "tax_duracao" int, "tax_pontosins" int, "tax_pontosper" int, "tax_pontosren" int, "tax_mp" int, "tax_unidut" text, "tax_pt" boolean, "tax_confirmapro" boolean, "tax_cacifo" boolean, "tax_toalhas" smallint, "tax_nxpsemanahor" smallint, "tax_nxpsemana" smallint, "tax_nxpmes" smallint, "tax_nxpinscricao" smallint, "tax_promid" uuid, "tax_prominicio" timestamp, "tax_promtermino" timestamp, "tax_abateul" boolean, "tax_ulvalorminimo" numeric, "tax_ulvalorinc" numeric, "tax_ulconsumomin" numeric, "tax_anexo" uuid, "tax_mincontrato" uuid, "tax_regras" text, "tax_opinsert" uuid, "tax_dtinsert" timestamp, "tax_opmodified" uuid, "tax_dtmodified" timestamp, "tax_inscricao" boolean, "tax_tolant" int, "tax_tolpost" int, "tax_tolantren" int, "tax_tolpostren" int, "tax_idademin" int, "tax_idademax" int, "cen_id" text, "pro_id" uuid, "pro_nome" text, "epo_prox_pode" boolean, "epo_inicio" timestamp, "epoant_termino" timestamp, "mp_id" int, "mp_descricao" text, "mp_sigla" text, "mp_icone" text, "prm_descricao" text, "minuta_docu_nomeficheirocomextensao" text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- For the web service: the active taxes in force on DATA of a project at the listed centres (or the one tax), for a
    -- segment and an age when given, with their payment method and promotion.
    RETURN QUERY SELECT t.tax_id,
           t.tax_idsaft,
           t.tax_descricao,
           t.tax_status,
           t.tax_obrigatoria,
           t.tax_seguro,
           t.tax_cprid,
           t.tax_multa,
           t.tax_propinicio,
           t.tax_propfim,
           t.tax_suspensoes,
           t.tax_descfam,
           t.tax_descqt,
           t.tax_recprincipal,
           t.tax_inicio,
           t.tax_termino,
           t.tax_tipo,
           t.tax_unidmed,
           t.tax_unidmedren,
           t.tax_epoespecial,
           t.tax_acumulasessoes,
           t.tax_acumsessoesren,
           t.tax_diasvalidade,
           t.tax_todoscentros,
           t.tax_ndias,
           t.tax_renovacao,
           t.tax_renaut,
           t.tax_renovapara,
           t.tax_quant,
           t.tax_preco,
           t.tax_ivacod,
           t.tax_perciva,
           t.tax_duracao,
           t.tax_pontosins,
           t.tax_pontosper,
           t.tax_pontosren,
           t.tax_mp,
           t.tax_unidut,
           t.tax_pt,
           t.tax_confirmapro,
           t.tax_cacifo,
           t.tax_toalhas,
           t.tax_nxpsemanahor,
           t.tax_nxpsemana,
           t.tax_nxpmes,
           t.tax_nxpinscricao,
           t.tax_promid,
           t.tax_prominicio,
           t.tax_promtermino,
           t.tax_abateul,
           t.tax_ulvalorminimo,
           t.tax_ulvalorinc,
           t.tax_ulconsumomin,
           t.tax_anexo,
           t.tax_mincontrato,
           t.tax_regras,
           t.tax_opinsert,
           t.tax_dtinsert,
           t.tax_opmodified,
           t.tax_dtmodified,
           t.tax_inscricao,
           t.tax_tolant,
           t.tax_tolpost,
           t.tax_tolantren,
           t.tax_tolpostren,
           t.tax_idademin,
           t.tax_idademax,
           (cp.cpr_cenid)::text,
           p.pro_id,
           p.pro_nome,
           (NULL)::boolean,
           (NULL)::timestamp,
           (NULL)::timestamp,
           mp.mp_id,
           mp.mp_descricao,
           mp.mp_sigla,
           mp.mp_icone,
           (NULL)::text,
           NULL::text
    FROM dbo.spotaxas t JOIN dbo.spocenproj cp ON cp.cpr_id = t.tax_cprid JOIN dbo.spoprojectos p ON p.pro_id = cp.cpr_proid
    LEFT JOIN dbo.spomeiospagamento mp ON mp.mp_id = t.tax_mp
    WHERE t.tax_status IS NOT FALSE AND (p_tax_id IS NULL OR t.tax_id = p_tax_id) AND (p_pro_id IS NULL OR p.pro_id = p_pro_id)
      AND (nullif(p_cen_ids, '') IS NULL OR cp.cpr_cenid = ANY (string_to_array(replace(p_cen_ids, ' ', ''), ',')))
      AND (p_data IS NULL OR ((t.tax_inicio IS NULL OR t.tax_inicio <= p_data) AND (t.tax_termino IS NULL OR t.tax_termino >= p_data)))
      AND (p_idade IS NULL OR (coalesce(t.tax_idademin, 0) <= p_idade AND coalesce(t.tax_idademax, 999) >= p_idade))
    ORDER BY t.tax_descricao;
END
$$;

CREATE FUNCTION dbo.spo_selectInscreverProjecto(p_cen_id text, p_so_com_taxas boolean) RETURNS TABLE("cpr_cenid" text, "pro_id" uuid, "pro_nome" text, "pro_sigla" text, "pro_nivelhierarquia" int, "pro_hierarquia" uuid, "pro_tipoprojecto" text, "cpr_id" uuid, "cpr_inicio" timestamp, "cpr_termino" timestamp, "pode_inscrever" boolean) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The activities a centre enrols in (only those with an active fee when asked).
    RETURN QUERY SELECT (c.cpr_cenid)::text,
        (p.pro_id)::uuid,
        (p.pro_nome)::text,
        (p.pro_sigla)::text,
        (p.pro_nivelhierarquia)::int,
        (p.pro_hierarquia)::uuid,
        (p.pro_tipoprojecto)::text,
        (c.cpr_id)::uuid,
        (c.cpr_inicio)::timestamp,
        (c.cpr_termino)::timestamp,
        (true)::boolean
    FROM dbo.spocenproj c JOIN dbo.spoprojectos p ON p.pro_id = c.cpr_proid
    WHERE (p_cen_id IS NULL OR c.cpr_cenid = p_cen_id) AND coalesce(c.cpr_status, true) AND coalesce(p.pro_status, true)
      AND (NOT coalesce(p_so_com_taxas, false) OR EXISTS (SELECT 1 FROM dbo.spotaxas t WHERE t.tax_cprid = c.cpr_id AND coalesce(t.tax_status, true)))
    ORDER BY p.pro_nome;
END $$;

CREATE FUNCTION dbo.spo_selectInscreverTaxa(p_cen_id text, p_pro_id uuid, p_pro_nivel int, p_ind_id uuid, p_ind_segid int, p_inscricao boolean) RETURNS TABLE("tax_id" uuid, "tax_descricao" text, "tax_obrigatoria" boolean, "tax_seguro" boolean, "cpr_id" uuid, "cpr_proid" uuid, "tax_descfam" boolean, "tax_tipo" text, "tax_unidmed" text, "tax_unidmedren" text, "tax_acumulasessoes" boolean, "tax_diasvalidade" int, "tax_ndias" int, "tax_quant" numeric, "tax_preco" numeric, "tax_ivacod" int, "tax_perciva" numeric, "tax_duracao" int, "tax_pontosins" int, "tax_nxpsemanahor" smallint, "tax_nxpsemana" smallint, "tax_nxpmes" smallint, "tax_promid" uuid, "tax_mincontrato" uuid, "tax_terceiro" boolean, "tax_fixos" boolean, "tax_cacifo" boolean, "tax_renovacao" boolean, "tax_renaut" boolean, "tax_renovapara" uuid, "pro_nivelhierarquia" int, "pro_hierarquia" uuid, "tax_inicio" timestamp, "tax_termino" timestamp, "tax_prominicio" timestamp, "tax_promtermino" timestamp, "tax_unidut" text, "tax_mp" int, "tax_protemp" text, "tax_percemp" numeric, "tax_entid" uuid, "tax_epoespecial" text, "tax_pacote" boolean, "tax_inscricao" boolean, "tax_tolant" int, "tax_tolpost" int, "tax_tolantren" int, "tax_tolpostren" int, "prm_descricao" text, "prm_individuos" boolean, "prm_image" uuid, "prm_formaaplicacao" text, "prm_desid1" int, "prm_percdesc1" numeric, "prm_nperiodos1" smallint, "prm_pontos1" int, "prm_desid2" int, "prm_percdesc2" numeric, "prm_nperiodos2" smallint, "prm_pontos2" int, "prm_desid3" int, "prm_percdesc3" numeric, "prm_nperiodos3" smallint, "prm_pontos3" int, "prm_desid4" int, "prm_percdesc4" numeric, "prm_nperiodos4" smallint, "prm_pontos4" int, "prm_desid5" int, "prm_percdesc5" numeric, "prm_nperiodos5" smallint, "prm_pontos5" int, "prm_desid6" int, "prm_percdesc6" numeric, "prm_nperiodos6" smallint, "prm_pontos6" int, "desconto" text, "descontoid" int, "descontoperc" numeric, "proid" uuid, "proname" text, "escolhida" boolean, "tax_exigir" boolean, "ins_termino" timestamp) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The active fees of an activity in a centre, valid today, with the activity's level.
    RETURN QUERY SELECT (t.tax_id)::uuid,
        (t.tax_descricao)::text,
        (t.tax_obrigatoria)::boolean,
        (t.tax_seguro)::boolean,
        (c.cpr_id)::uuid,
        (c.cpr_proid)::uuid,
        (t.tax_descfam)::boolean,
        (t.tax_tipo)::text,
        (t.tax_unidmed)::text,
        (t.tax_unidmedren)::text,
        (t.tax_acumulasessoes)::boolean,
        (t.tax_diasvalidade)::int,
        (t.tax_ndias)::int,
        (t.tax_quant)::numeric,
        (t.tax_preco)::numeric,
        (t.tax_ivacod)::int,
        (t.tax_perciva)::numeric,
        (t.tax_duracao)::int,
        (t.tax_pontosins)::int,
        (t.tax_nxpsemanahor)::smallint,
        (t.tax_nxpsemana)::smallint,
        (t.tax_nxpmes)::smallint,
        (t.tax_promid)::uuid,
        (t.tax_mincontrato)::uuid,
        (t.tax_terceiro)::boolean,
        (t.tax_fixos)::boolean,
        (t.tax_cacifo)::boolean,
        (t.tax_renovacao)::boolean,
        (t.tax_renaut)::boolean,
        (t.tax_renovapara)::uuid,
        (p.pro_nivelhierarquia)::int,
        (p.pro_hierarquia)::uuid,
        (t.tax_inicio)::timestamp,
        (t.tax_termino)::timestamp,
        (t.tax_prominicio)::timestamp,
        (t.tax_promtermino)::timestamp,
        (t.tax_unidut)::text,
        (t.tax_mp)::int,
        (t.tax_protemp)::text,
        (t.tax_percemp)::numeric,
        (t.tax_entid)::uuid,
        (t.tax_epoespecial)::text,
        (t.tax_pacote)::boolean,
        (t.tax_inscricao)::boolean,
        (t.tax_tolant)::int,
        (t.tax_tolpost)::int,
        (t.tax_tolantren)::int,
        (t.tax_tolpostren)::int,
        NULL::text,
        NULL::boolean,
        NULL::uuid,
        NULL::text,
        NULL::int,
        NULL::numeric,
        NULL::smallint,
        NULL::int,
        NULL::int,
        NULL::numeric,
        NULL::smallint,
        NULL::int,
        NULL::int,
        NULL::numeric,
        NULL::smallint,
        NULL::int,
        NULL::int,
        NULL::numeric,
        NULL::smallint,
        NULL::int,
        NULL::int,
        NULL::numeric,
        NULL::smallint,
        NULL::int,
        NULL::int,
        NULL::numeric,
        NULL::smallint,
        NULL::int,
        NULL::text,
        NULL::int,
        NULL::numeric,
        (p.pro_id)::uuid,
        (p.pro_nome)::text,
        (false)::boolean,
        NULL::boolean,
        NULL::timestamp
    FROM dbo.spotaxas t JOIN dbo.spocenproj c ON c.cpr_id = t.tax_cprid JOIN dbo.spoprojectos p ON p.pro_id = c.cpr_proid
    WHERE (p_cen_id IS NULL OR c.cpr_cenid = p_cen_id) AND (p_pro_id IS NULL OR c.cpr_proid = p_pro_id) AND coalesce(t.tax_status, true)
      AND (t.tax_inicio IS NULL OR t.tax_inicio <= localtimestamp) AND (t.tax_termino IS NULL OR t.tax_termino >= current_date)
    ORDER BY t.tax_descricao;
END $$;

CREATE FUNCTION dbo.spo_selectInscreverTaxaHorarios(p_cen_id text, p_pro_id uuid, p_tax_id uuid, p_tax_unidut text, p_tax_ndias int, p_data_inicio timestamp, p_selfservice boolean, p_ind_id uuid, p_listaespera boolean) RETURNS TABLE("tmp_id" uuid, "tmp_homid" uuid, "tmp_homdescricao" text, "tmp_homevento" boolean, "tmp_homcontrolovagas" boolean, "tmp_hommaxinsc" int, "tmp_homoverbooking" int, "tmp_hominsc_ea" int, "tmp_hominsc_es" int, "tmp_homvagas_so" int, "tmp_homvagas_co" int, "tmp_pronivelhierarquia" int, "tmp_prohierarquia" uuid, "tmp_dtinicio" timestamp, "tmp_dttermino" timestamp, "tmp_proid" uuid, "tmp_pronome" text, "tmp_cendescricao" text, "tmp_nxpsemana" smallint, "tmp_profissionalid" uuid, "tmp_profissional" text, "tmp_tipohor" text, "tmp_apaga" boolean, "tmp_automatica" boolean, "tmp_inserir" boolean, "tmp_espera" boolean, "tmp_esperaposicao" int, "esp_id" uuid) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    -- The active timetables of an activity in a centre (or of the fee) running on the start date, with their places.
    RETURN QUERY SELECT (h.hom_id)::uuid,
        (h.hom_id)::uuid,
        (h.hom_descricao)::text,
        (h.hom_evento)::boolean,
        (h.hom_controlovagas)::boolean,
        (h.hom_maxinsc)::int,
        (h.hom_overbooking)::int,
        (h.hom_insc_ea)::int,
        (h.hom_insc_es)::int,
        (coalesce(h.hom_maxinsc, 0) - coalesce(h.hom_insc_ea, 0))::int,
        (coalesce(h.hom_maxinsc, 0) + coalesce(h.hom_overbooking, 0) - coalesce(h.hom_insc_ea, 0))::int,
        (p.pro_nivelhierarquia)::int,
        (p.pro_hierarquia)::uuid,
        (h.hom_inicio)::timestamp,
        (h.hom_termino)::timestamp,
        (p.pro_id)::uuid,
        (p.pro_nome)::text,
        (cen.cen_descricao)::text,
        (h.hom_nxpsemana)::smallint,
        (h.hom_indid)::uuid,
        (ind.ind_nome)::text,
        (h.hom_thorid::text)::text,
        (false)::boolean,
        (false)::boolean,
        (false)::boolean,
        (false)::boolean,
        NULL::int,
        NULL::uuid
    FROM dbo.spohorarios_master h
    JOIN dbo.spocenproj c ON c.cpr_id = h.hom_cprid
    JOIN dbo.spoprojectos p ON p.pro_id = c.cpr_proid
    LEFT JOIN dbo.spocentros cen ON cen.cen_id = c.cpr_cenid
    LEFT JOIN dbo.spoindividuos ind ON ind.ind_id = h.hom_indid
    WHERE coalesce(h.hom_status, true) AND (p_cen_id IS NULL OR c.cpr_cenid = p_cen_id)
      AND ((p_pro_id IS NOT NULL AND c.cpr_proid = p_pro_id) OR (p_tax_id IS NOT NULL AND h.hom_taxid = p_tax_id))
      AND (h.hom_termino IS NULL OR h.hom_termino >= coalesce(p_data_inicio, current_date))
    ORDER BY h.hom_descricao;
END $$;

CREATE FUNCTION dbo.spof_selectSessoesPeriodo(p_perinicio timestamp, p_pertermino timestamp, p_taxtipo text, p_taxunidmed text, p_ndias int, p_nsessoesperiodo numeric) RETURNS int LANGUAGE plpgsql AS $$
DECLARE v_dias int := p_pertermino::date - p_perinicio::date + 1; v_meses int;
BEGIN
    -- The sessions a tax gives over [PERINICIO, PERTERMINO]: sessions per period times the periods of the tax's unit of
    -- measure that the interval holds (at least one; part periods round up).
    IF p_perinicio IS NULL OR p_pertermino IS NULL OR p_nsessoesperiodo IS NULL THEN RETURN 0; END IF;
    v_meses := (extract(year from p_pertermino + interval '1 day') * 12 + extract(month from p_pertermino + interval '1 day')
              - extract(year from p_perinicio) * 12 - extract(month from p_perinicio))::int;
    IF extract(day from p_pertermino + interval '1 day') > extract(day from p_perinicio) THEN v_meses := v_meses + 1; END IF;
    RETURN greatest(1, CASE upper(coalesce(p_taxunidmed, ''))
        WHEN 'DIA' THEN v_dias
        WHEN 'NDIAS' THEN ceil(v_dias::numeric / greatest(coalesce(p_ndias, 1), 1))::int
        WHEN 'SEMANAL' THEN ceil(v_dias / 7.0)::int
        WHEN 'QUINZENAL' THEN ceil(v_dias / 15.0)::int
        WHEN 'MENSAL' THEN v_meses
        WHEN 'BIMESTRAL' THEN ceil(v_meses / 2.0)::int
        WHEN 'TRIMESTRAL' THEN ceil(v_meses / 3.0)::int
        WHEN 'SEMESTRAL' THEN ceil(v_meses / 6.0)::int
        WHEN 'ANUAL' THEN ceil(v_meses / 12.0)::int
        ELSE 1 END) * round(p_nsessoesperiodo)::int;
END $$;

CREATE FUNCTION dbo.spo_cancelareservaecriadiv(p_ins_id uuid, p_qt numeric, p_valor numeric, p_descricao text, p_isdivida boolean, p_isboleto boolean, p_data timestamp) RETURNS void LANGUAGE plpgsql AS $$
DECLARE v_ind uuid; v_cen text; v_ccm int;
BEGIN
    -- A member's reservation (enrolment INS_ID) becomes a debt to pay: a line of QT for VALOR, described DESCRICAO, payable
    -- by DATA, in the member's open shopping cart (a new cart when he has none open), flagged as debt/ticket as given.
    SELECT i.ins_indid, cp.cpr_cenid INTO v_ind, v_cen FROM dbo.spoinscricoes i LEFT JOIN dbo.spocenproj cp ON cp.cpr_id = i.ins_cprid WHERE i.ins_id = p_ins_id;
    SELECT m.ccm_id INTO v_ccm FROM dbo.portalcarrinhocompras_master m
    WHERE m.ccm_userid = v_ind::text AND m.ccm_status IS NOT FALSE AND m.ccm_dtcheckout IS NULL ORDER BY m.ccm_dtinsert DESC LIMIT 1;
    IF v_ccm IS NULL THEN
        INSERT INTO dbo.portalcarrinhocompras_master (ccm_status, ccm_userid, ccm_estado, ccm_dtinsert, ccm_valortotal, ccm_consumidorfinal, ccm_newenroll)
        VALUES (true, v_ind::text, 0, now(), 0, false, false) RETURNING ccm_id INTO v_ccm;
    END IF;
    DELETE FROM dbo.portalcarrinhocompras WHERE cc_ccmid = v_ccm AND cc_insid = p_ins_id;
    INSERT INTO dbo.portalcarrinhocompras (cc_ccmid, cc_insid, cc_cenid, cc_qt, cc_dtinicio, cc_pagarate, cc_valor, cc_debtdesc, cc_dtinsert, cc_dtmodified, cc_isdivida, cc_isboleto, cc_paga)
    VALUES (v_ccm, p_ins_id, v_cen, p_qt, p_data, p_data, p_valor, p_descricao, now(), now(), p_isdivida, p_isboleto, false);
    UPDATE dbo.portalcarrinhocompras_master m SET ccm_valortotal = (SELECT coalesce(sum(c.cc_valor), 0) FROM dbo.portalcarrinhocompras c WHERE c.cc_ccmid = v_ccm)
    WHERE m.ccm_id = v_ccm;
END $$;
