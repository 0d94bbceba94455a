// Stand-in: Entity Framework 6 provider for PostgreSQL over Npgsql.
// SQL generation from EF's command trees (query, insert, update, delete, function).
//
// Naming decision: the schema (db/) creates every table and column UNQUOTED, so PostgreSQL folds their names to
// lower case. This generator therefore writes every schema, table, column and store function name lower-cased and
// quoted, whatever case the ssdl spells it in: "dbo"."spoindividuos", "ind_id", "dbo"."spo_ws_selectprojectotaxas".
// Column aliases keep the model's spelling (EF reads query rows by position, RETURNING columns by name).
//
// Parameters are written @name: the tree's own names for queries and function calls, @p0, @p1 ... for the values
// of insert, update and delete commands.
//
// Store functions (function imports) run as SELECT * FROM "schema"."name"(@in1, @inout2, ...): IN and INOUT
// parameters are passed in the ssdl's order, each cast to the PostgreSQL type of its kind; OUT parameters are not
// passed. A PL/pgSQL function with OUT/INOUT parameters returns them as a row, and Npgsql copies that row's columns
// onto the command's Output/InputOutput parameters by name (then by position), from where EF reads them back.
//
// Queries: each relational node becomes a SELECT; a node is merged into the SELECT of its input where SQL keeps the
// meaning (a filter over a projection, a sort and paging over a projection, ...), else the input becomes a subquery.
// Sorting puts NULLs first in ascending order, as SQL Server does.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Npgsql
{
    internal sealed class NpgsqlSqlGenerator
    {
        // A value as SQL: one entry per primitive leaf, keyed by its property path ("" for a primitive value itself).
        private sealed class Row : List<KeyValuePair<string, string>>
        {
            public void Add(string path, string sql) => Add(new KeyValuePair<string, string>(path, sql));
        }

        // A SELECT under construction: Cols are the expressions it yields, valid over From.
        private sealed class Sel
        {
            public string From, Where, GroupBy, OrderBy, Offset, Limit;
            public bool Distinct, WithTies, FromIsJoin;
            public Row Cols;
            public bool Bare => Where == null && GroupBy == null && OrderBy == null && Offset == null && Limit == null && !Distinct;
            public bool Closed => GroupBy != null || Distinct || Offset != null || Limit != null;
        }

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly Dictionary<string, Row> _vars = new Dictionary<string, Row>();
        private readonly List<DbParameter> _parameters;
        private readonly bool _valuesAsParameters;
        private int _aliases;

        private NpgsqlSqlGenerator(List<DbParameter> parameters, bool valuesAsParameters)
        {
            _parameters = parameters;
            _valuesAsParameters = valuesAsParameters;
        }

        public static string Generate(DbCommandTree tree, List<DbParameter> parameters)
        {
            switch (tree)
            {
                case DbQueryCommandTree query:
                    foreach (var p in query.Parameters)
                        parameters.Add(CreateParameter(p.Key, p.Value, null, ParameterDirection.Input));
                    var g = new NpgsqlSqlGenerator(parameters, false);
                    return IsCollection(query.Query.ResultType)
                        ? g.Render(g.Rel(query.Query), null)
                        : "SELECT " + g.Scalar(query.Query) + " AS \"value\"";
                case DbInsertCommandTree insert: return new NpgsqlSqlGenerator(parameters, true).Insert(insert);
                case DbUpdateCommandTree update: return new NpgsqlSqlGenerator(parameters, true).Update(update);
                case DbDeleteCommandTree delete: return new NpgsqlSqlGenerator(parameters, true).Delete(delete);
                case DbFunctionCommandTree function: return FunctionCall(function, parameters);
                default: throw new NotSupportedException("Command tree " + tree.CommandTreeKind);
            }
        }

        // ---------------------------------------------------------------- modification and function commands

        private string Insert(DbInsertCommandTree tree)
        {
            var set = BindTarget(tree.Target);
            var sql = new StringBuilder("INSERT INTO ").Append(TableName(set));
            if (tree.SetClauses.Count == 0)
                sql.Append(" DEFAULT VALUES");
            else
                sql.Append(" (").Append(string.Join(", ", tree.SetClauses.Cast<DbSetClause>().Select(c => SetColumn(c))))
                    .Append(") VALUES (").Append(string.Join(", ", tree.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Value))))
                    .Append(")");
            return sql.Append(Returning(tree.Returning)).ToString();
        }

        private string Update(DbUpdateCommandTree tree)
        {
            var set = BindTarget(tree.Target);
            var where = " WHERE " + Scalar(tree.Predicate);
            if (tree.SetClauses.Count == 0)
            {
                // Nothing to change (EF still wants the row count or the computed values): select or touch the row.
                if (tree.Returning != null)
                    return "SELECT " + ReturningList(tree.Returning) + " FROM " + TableName(set) + where;
                var first = Quote(set.ElementType.Members.OfType<EdmProperty>().First().Name);
                return "UPDATE " + TableName(set) + " SET " + first + " = " + first + where;
            }
            return "UPDATE " + TableName(set) + " SET "
                + string.Join(", ", tree.SetClauses.Cast<DbSetClause>().Select(c => SetColumn(c) + " = " + Scalar(c.Value)))
                + where + Returning(tree.Returning);
        }

        private string Delete(DbDeleteCommandTree tree)
        {
            var set = BindTarget(tree.Target);
            return "DELETE FROM " + TableName(set) + " WHERE " + Scalar(tree.Predicate);
        }

        // The target table's columns, unqualified, for the SET, WHERE and RETURNING clauses.
        private EntitySetBase BindTarget(DbExpressionBinding target)
        {
            var set = ((DbScanExpression)target.Expression).Target;
            var row = new Row();
            foreach (var p in set.ElementType.Members.OfType<EdmProperty>())
                row.Add(p.Name, Quote(p.Name));
            _vars[target.VariableName] = row;
            return set;
        }

        private static string SetColumn(DbSetClause clause) => Quote(((DbPropertyExpression)clause.Property).Property.Name);

        private string Returning(DbExpression returning) => returning == null ? "" : " RETURNING " + ReturningList(returning);

        private string ReturningList(DbExpression returning) =>
            string.Join(", ", Flatten(returning).Select(kv => kv.Value + " AS " + QuoteAlias(kv.Key)));

        private static string FunctionCall(DbFunctionCommandTree tree, List<DbParameter> parameters)
        {
            var function = tree.EdmFunction;
            foreach (var p in tree.Parameters)
            {
                var mode = function.Parameters.Contains(p.Key) ? function.Parameters[p.Key].Mode : ParameterMode.In;
                parameters.Add(CreateParameter(p.Key, p.Value, null,
                    mode == ParameterMode.Out ? ParameterDirection.Output
                    : mode == ParameterMode.InOut ? ParameterDirection.InputOutput
                    : mode == ParameterMode.ReturnValue ? ParameterDirection.ReturnValue : ParameterDirection.Input));
            }
            if (function.CommandTextAttribute != null)
                return function.CommandTextAttribute;
            var args = function.Parameters
                .Where(p => p.Mode == ParameterMode.In || p.Mode == ParameterMode.InOut)
                .Select(p => "CAST(@" + p.Name + " AS " + PgType(p.TypeUsage) + ")");
            return "SELECT * FROM " + FunctionName(function) + "(" + string.Join(", ", args) + ")";
        }

        // ---------------------------------------------------------------- relational expressions

        private Sel Rel(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                {
                    var set = ((DbScanExpression)e).Target;
                    var alias = NewAlias();
                    var row = new Row();
                    foreach (var p in set.ElementType.Members.OfType<EdmProperty>())
                        row.Add(p.Name, alias + "." + Quote(p.Name));
                    var from = set.DefiningQuery != null ? "(" + set.DefiningQuery + ")" : TableName(set);
                    return new Sel { From = from + " AS " + alias, Cols = row };
                }
                case DbExpressionKind.Filter:
                {
                    var f = (DbFilterExpression)e;
                    var s = Open(Rel(f.Input.Expression), x => x.Closed);
                    _vars[f.Input.VariableName] = s.Cols;
                    s.Where = And(s.Where, Scalar(f.Predicate));
                    return s;
                }
                case DbExpressionKind.Project:
                {
                    var p = (DbProjectExpression)e;
                    var s = Open(Rel(p.Input.Expression), x => x.Distinct);
                    _vars[p.Input.VariableName] = s.Cols;
                    s.Cols = Flatten(p.Projection);
                    return s;
                }
                case DbExpressionKind.Sort:
                {
                    var o = (DbSortExpression)e;
                    var s = Open(Rel(o.Input.Expression), x => x.Distinct || x.Offset != null || x.Limit != null);
                    _vars[o.Input.VariableName] = s.Cols;
                    s.OrderBy = OrderBy(o.SortOrder);
                    return s;
                }
                case DbExpressionKind.Skip:
                {
                    var k = (DbSkipExpression)e;
                    var s = Open(Rel(k.Input.Expression), x => x.Distinct || x.Offset != null || x.Limit != null);
                    _vars[k.Input.VariableName] = s.Cols;
                    s.OrderBy = OrderBy(k.SortOrder);
                    s.Offset = Scalar(k.Count);
                    return s;
                }
                case DbExpressionKind.Limit:
                {
                    var l = (DbLimitExpression)e;
                    var s = Open(Rel(l.Argument), x => x.Limit != null);
                    s.Limit = Scalar(l.Limit);
                    s.WithTies = l.WithTies;
                    return s;
                }
                case DbExpressionKind.Distinct:
                {
                    var s = Open(Rel(((DbDistinctExpression)e).Argument), x => x.Offset != null || x.Limit != null);
                    s.OrderBy = null;
                    s.Distinct = true;
                    return s;
                }
                case DbExpressionKind.GroupBy:
                    return GroupBy((DbGroupByExpression)e);
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                {
                    var j = (DbJoinExpression)e;
                    var l = Item(Rel(j.Left.Expression), e.ExpressionKind == DbExpressionKind.FullOuterJoin);
                    var r = Item(Rel(j.Right.Expression), e.ExpressionKind != DbExpressionKind.InnerJoin);
                    _vars[j.Left.VariableName] = l.Cols;
                    _vars[j.Right.VariableName] = r.Cols;
                    var op = e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN "
                        : e.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " FULL OUTER JOIN ";
                    return new Sel
                    {
                        From = l.From + op + Paren(r) + " ON " + Scalar(j.JoinCondition),
                        FromIsJoin = true,
                        Cols = Concat(Prefix(j.Left.VariableName, l.Cols), Prefix(j.Right.VariableName, r.Cols))
                    };
                }
                case DbExpressionKind.CrossJoin:
                {
                    var from = new List<string>();
                    var cols = new Row();
                    foreach (var input in ((DbCrossJoinExpression)e).Inputs)
                    {
                        var s = Item(Rel(input.Expression));
                        from.Add(from.Count == 0 ? s.From : Paren(s));
                        cols.AddRange(Prefix(input.VariableName, s.Cols));
                    }
                    return new Sel { From = string.Join(" CROSS JOIN ", from), FromIsJoin = true, Cols = cols };
                }
                case DbExpressionKind.CrossApply:
                case DbExpressionKind.OuterApply:
                {
                    var a = (DbApplyExpression)e;
                    var l = Item(Rel(a.Input.Expression));
                    _vars[a.Input.VariableName] = l.Cols;
                    var r = Wrap(Rel(a.Apply.Expression));
                    return new Sel
                    {
                        From = l.From + (e.ExpressionKind == DbExpressionKind.CrossApply
                            ? " CROSS JOIN LATERAL " + r.From
                            : " LEFT OUTER JOIN LATERAL " + r.From + " ON TRUE"),
                        FromIsJoin = true,
                        Cols = Concat(Prefix(a.Input.VariableName, l.Cols), Prefix(a.Apply.VariableName, r.Cols))
                    };
                }
                case DbExpressionKind.UnionAll:
                case DbExpressionKind.Intersect:
                case DbExpressionKind.Except:
                {
                    var b = (DbBinaryExpression)e;
                    var left = Rel(b.Left);
                    var aliases = new List<string>();
                    var op = e.ExpressionKind == DbExpressionKind.UnionAll ? " UNION ALL "
                        : e.ExpressionKind == DbExpressionKind.Intersect ? " INTERSECT " : " EXCEPT ";
                    var sql = "(" + Render(left, aliases) + ")" + op + "(" + Render(Rel(b.Right), null) + ")";
                    return Subquery(sql, left.Cols, aliases);
                }
                case DbExpressionKind.NewInstance:
                {
                    // A collection constructor: {a, b, ...} as a union of one-row SELECTs.
                    var n = (DbNewInstanceExpression)e;
                    var leaves = Leaves(((CollectionType)e.ResultType.EdmType).TypeUsage).ToList();
                    var rows = n.Arguments.Select(Flatten).ToList();
                    var aliases = new List<string>();
                    var empty = new Row();
                    foreach (var leaf in leaves)
                        empty.Add(leaf.Key, "CAST(NULL AS " + PgType(leaf.Value) + ")");
                    var sql = rows.Count == 0
                        ? "SELECT " + SelectList(empty, aliases) + " WHERE FALSE"
                        : string.Join(" UNION ALL ", rows.Select((r, i) => "SELECT " + SelectList(r, i == 0 ? aliases : null)));
                    return Subquery(sql, rows.Count == 0 ? empty : rows[0], aliases);
                }
                case DbExpressionKind.Function:
                {
                    // A table-valued store function in FROM.
                    var f = (DbFunctionExpression)e;
                    var alias = NewAlias();
                    var row = new Row();
                    foreach (var p in ((StructuralType)((CollectionType)e.ResultType.EdmType).TypeUsage.EdmType).Members.OfType<EdmProperty>())
                        row.Add(p.Name, alias + "." + Quote(p.Name));
                    return new Sel { From = FunctionName(f.Function) + "(" + string.Join(", ", f.Arguments.Select(Scalar)) + ") AS " + alias, Cols = row };
                }
                default:
                    throw new NotSupportedException("The PostgreSQL provider stand-in does not translate " + e.ExpressionKind + " as a collection.");
            }
        }

        private Sel GroupBy(DbGroupByExpression g)
        {
            var s = Open(Rel(g.Input.Expression), x => x.Closed);
            s.OrderBy = null;
            _vars[g.Input.VariableName] = s.Cols;
            _vars[g.Input.GroupVariableName] = s.Cols;
            var names = ((RowType)((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType).Properties;
            var row = new Row();
            var keys = new List<string>();
            foreach (var key in g.Keys)
            {
                var sql = Scalar(key);
                keys.Add(Unliteral(sql, key.ResultType));
                row.Add(names[row.Count].Name, sql);
            }
            foreach (var aggregate in g.Aggregates)
                row.Add(names[row.Count].Name, Aggregate(aggregate));
            s.GroupBy = string.Join(", ", keys); // "" still marks the SELECT as aggregated
            s.Cols = row;
            return s;
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var fa = aggregate as DbFunctionAggregate ?? throw new NotSupportedException("Aggregate " + aggregate.GetType().Name);
            var arg = fa.Arguments.Count == 0 || !IsPrimitive(fa.Arguments[0].ResultType) ? "*" : Scalar(fa.Arguments[0]);
            string name;
            if (fa.Function.NamespaceName != "Edm")
                name = FunctionName(fa.Function);
            else
                switch (fa.Function.Name)
                {
                    case "Count": case "BigCount": name = "count"; break;
                    case "Sum": name = "sum"; break;
                    case "Min": name = "min"; break;
                    case "Max": name = "max"; break;
                    case "Avg": name = "avg"; break;
                    case "StDev": name = "stddev_samp"; break;
                    case "StDevP": name = "stddev_pop"; break;
                    case "Var": name = "var_samp"; break;
                    case "VarP": name = "var_pop"; break;
                    default: throw new NotSupportedException("Aggregate Edm." + fa.Function.Name);
                }
            if (arg == "*" && name != "count")
                throw new NotSupportedException("Aggregate " + fa.Function.Name + " over a row");
            return "CAST(" + name + "(" + (fa.Distinct && arg != "*" ? "DISTINCT " : "") + arg + ") AS " + PgType(fa.ResultType) + ")";
        }

        private string OrderBy(IList<DbSortClause> keys) =>
            string.Join(", ", keys.Select(k => Unliteral(Scalar(k.Expression), k.Expression.ResultType)
                + (k.Ascending ? " ASC NULLS FIRST" : " DESC NULLS LAST")));

        // A bare literal in GROUP BY / ORDER BY would be read as a column position (or refused): make it an expression.
        private static string Unliteral(string sql, TypeUsage type) =>
            sql.StartsWith("'") || sql.StartsWith("(-") || sql == "TRUE" || sql == "FALSE" || sql.All(c => char.IsDigit(c) || c == '.')
                ? "CAST(" + sql + " AS " + PgType(type) + ")" : sql;

        // Keeps the SELECT to merge into, or makes it a subquery when the new clause would change its meaning.
        private Sel Open(Sel s, Func<Sel, bool> mustWrap) => mustWrap(s) ? Wrap(s) : s;

        // A FROM item: a bare table or join stays as it is, anything else becomes a subquery. On the nullable side of an
        // outer join, a projection of anything but columns (a constant such as EF's null marker) is a subquery too, so
        // that it reads NULL where no row joins.
        private Sel Item(Sel s, bool nullable = false) =>
            s.Bare && (!nullable || s.Cols.All(c => IsColumn(c.Value))) ? s : Wrap(s);

        private static bool IsColumn(string sql) => Regex.IsMatch(sql, "^t[0-9]+\\.\"([^\"]|\"\")*\"$");

        private static string Paren(Sel s) => s.FromIsJoin ? "(" + s.From + ")" : s.From;

        private Sel Wrap(Sel s)
        {
            var aliases = new List<string>();
            var sql = Render(s, aliases);
            return Subquery(sql, s.Cols, aliases);
        }

        private Sel Subquery(string sql, Row cols, List<string> aliases)
        {
            var alias = NewAlias();
            var row = new Row();
            for (var i = 0; i < cols.Count; i++)
                row.Add(cols[i].Key, alias + "." + QuoteAlias(aliases[i]));
            return new Sel { From = "(" + sql + ") AS " + alias, Cols = row };
        }

        private string Render(Sel s, List<string> aliases)
        {
            var sql = new StringBuilder("SELECT ");
            if (s.Distinct) sql.Append("DISTINCT ");
            sql.Append(SelectList(s.Cols, aliases));
            if (s.From != null) sql.Append(" FROM ").Append(s.From);
            if (s.Where != null) sql.Append(" WHERE ").Append(s.Where);
            if (!string.IsNullOrEmpty(s.GroupBy)) sql.Append(" GROUP BY ").Append(s.GroupBy);
            if (s.OrderBy != null) sql.Append(" ORDER BY ").Append(s.OrderBy);
            if (s.Limit != null && s.WithTies && s.OrderBy != null)
            {
                if (s.Offset != null) sql.Append(" OFFSET (").Append(s.Offset).Append(") ROWS");
                sql.Append(" FETCH FIRST (").Append(s.Limit).Append(") ROWS WITH TIES");
            }
            else
            {
                if (s.Offset != null) sql.Append(" OFFSET ").Append(s.Offset);
                if (s.Limit != null) sql.Append(" LIMIT ").Append(s.Limit);
            }
            return sql.ToString();
        }

        private static string SelectList(Row cols, List<string> aliases)
        {
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var list = new List<string>();
            foreach (var kv in cols)
            {
                var name = kv.Key.Length == 0 ? "value" : kv.Key.Replace('.', '_');
                if (name.Length > 60) name = name.Substring(name.Length - 60); // PostgreSQL cuts names at 63 bytes
                var alias = name;
                for (var n = 1; !used.Add(alias); n++) alias = name + n;
                aliases?.Add(alias);
                list.Add(kv.Value + " AS " + QuoteAlias(alias));
            }
            return string.Join(", ", list);
        }

        // ---------------------------------------------------------------- values

        // The leaves of a value: structured values (rows of joins, projected rows, entities) become one SQL per column.
        private Row Flatten(DbExpression e)
        {
            if (IsPrimitive(e.ResultType))
                return new Row { { "", Scalar(e) } };
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.VariableReference:
                    return _vars[((DbVariableReferenceExpression)e).VariableName];
                case DbExpressionKind.Property:
                {
                    var p = (DbPropertyExpression)e;
                    return Sub(Flatten(p.Instance), p.Property.Name);
                }
                case DbExpressionKind.NewInstance:
                {
                    var members = ((StructuralType)e.ResultType.EdmType).Members.OfType<EdmProperty>().ToList();
                    var row = new Row();
                    var args = ((DbNewInstanceExpression)e).Arguments;
                    for (var i = 0; i < args.Count; i++)
                        row.AddRange(Prefix(members[i].Name, Flatten(args[i])));
                    return row;
                }
                case DbExpressionKind.Null:
                {
                    var row = new Row();
                    foreach (var leaf in Leaves(e.ResultType))
                        row.Add(leaf.Key, "CAST(NULL AS " + PgType(leaf.Value) + ")");
                    return row;
                }
                case DbExpressionKind.Case:
                {
                    var c = (DbCaseExpression)e;
                    var whens = c.When.Select(Scalar).ToList();
                    var thens = c.Then.Select(Flatten).ToList();
                    var otherwise = Flatten(c.Else);
                    var row = new Row();
                    for (var j = 0; j < otherwise.Count; j++)
                        row.Add(otherwise[j].Key, "CASE" + string.Concat(whens.Select((w, i) => " WHEN " + w + " THEN " + thens[i][j].Value))
                            + " ELSE " + otherwise[j].Value + " END");
                    return row;
                }
                case DbExpressionKind.Treat:
                    return Flatten(((DbTreatExpression)e).Argument);
                default:
                    throw new NotSupportedException("The PostgreSQL provider stand-in does not translate " + e.ExpressionKind + " as a row.");
            }
        }

        private string Scalar(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant: return Constant((DbConstantExpression)e);
                case DbExpressionKind.Null: return "CAST(NULL AS " + PgType(e.ResultType) + ")";
                case DbExpressionKind.ParameterReference: return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.VariableReference: return Leaf(_vars[((DbVariableReferenceExpression)e).VariableName], "");
                case DbExpressionKind.Property:
                {
                    var p = (DbPropertyExpression)e;
                    return Leaf(Flatten(p.Instance), p.Property.Name);
                }
                case DbExpressionKind.Equals: return Binary(e, " = ");
                case DbExpressionKind.NotEquals: return Binary(e, " <> ");
                case DbExpressionKind.LessThan: return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ");
                case DbExpressionKind.GreaterThan: return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ");
                case DbExpressionKind.And: return Binary(e, " AND ");
                case DbExpressionKind.Or: return Binary(e, " OR ");
                case DbExpressionKind.Not: return "(NOT " + Scalar(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.Plus: return Arithmetic(e, " + ");
                case DbExpressionKind.Minus: return Arithmetic(e, " - ");
                case DbExpressionKind.Multiply: return Arithmetic(e, " * ");
                case DbExpressionKind.Divide: return Arithmetic(e, " / ");
                case DbExpressionKind.Modulo: return Arithmetic(e, " % ");
                case DbExpressionKind.UnaryMinus: return "(-" + Scalar(((DbArithmeticExpression)e).Arguments[0]) + ")";
                case DbExpressionKind.IsNull:
                {
                    var arg = ((DbIsNullExpression)e).Argument;
                    return "(" + string.Join(" AND ", Flatten(arg).Select(kv => kv.Value + " IS NULL")) + ")";
                }
                case DbExpressionKind.Like:
                {
                    var l = (DbLikeExpression)e;
                    // PostgreSQL escapes with a backslash unless told otherwise; SQL Server, which the model was made for, does not.
                    var escape = l.Escape.ExpressionKind == DbExpressionKind.Null ? "''" : Scalar(l.Escape);
                    return "(" + Scalar(l.Argument) + " LIKE " + Scalar(l.Pattern) + " ESCAPE " + escape + ")";
                }
                case DbExpressionKind.Case:
                {
                    var c = (DbCaseExpression)e;
                    return "CASE" + string.Concat(c.When.Select((w, i) => " WHEN " + Scalar(w) + " THEN " + Scalar(c.Then[i])))
                        + " ELSE " + Scalar(c.Else) + " END";
                }
                case DbExpressionKind.Cast:
                {
                    // To an integer SQL Server truncates where PostgreSQL rounds.
                    var arg = ((DbCastExpression)e).Argument;
                    var sql = Scalar(arg);
                    var from = IsPrimitive(arg.ResultType) ? Kind(arg.ResultType) : PrimitiveTypeKind.String;
                    var to = Kind(e.ResultType);
                    if ((from == PrimitiveTypeKind.Decimal || from == PrimitiveTypeKind.Double || from == PrimitiveTypeKind.Single)
                        && (to == PrimitiveTypeKind.Int16 || to == PrimitiveTypeKind.Int32 || to == PrimitiveTypeKind.Int64 || to == PrimitiveTypeKind.Byte))
                        sql = "trunc(" + sql + ")";
                    return "CAST(" + sql + " AS " + PgType(e.ResultType) + ")";
                }
                case DbExpressionKind.In:
                {
                    var i = (DbInExpression)e;
                    return i.List.Count == 0 ? "FALSE" : "(" + Scalar(i.Item) + " IN (" + string.Join(", ", i.List.Select(Scalar)) + "))";
                }
                case DbExpressionKind.Function:
                    return Function((DbFunctionExpression)e);
                case DbExpressionKind.Element:
                {
                    var s = Open(Rel(((DbElementExpression)e).Argument), x => x.Distinct);
                    s.Cols = new Row { s.Cols[0] };
                    return "(" + Render(s, null) + ")";
                }
                case DbExpressionKind.IsEmpty:
                    return "(NOT EXISTS (" + Render(Rel(((DbIsEmptyExpression)e).Argument), null) + "))";
                case DbExpressionKind.Any:
                case DbExpressionKind.All:
                {
                    var q = (DbQuantifierExpression)e;
                    var s = Open(Rel(q.Input.Expression), x => x.Closed);
                    _vars[q.Input.VariableName] = s.Cols;
                    var predicate = Scalar(q.Predicate);
                    s.Where = And(s.Where, e.ExpressionKind == DbExpressionKind.Any ? predicate : "(" + predicate + ") IS NOT TRUE");
                    return (e.ExpressionKind == DbExpressionKind.Any ? "(EXISTS (" : "(NOT EXISTS (") + Render(s, null) + "))";
                }
                case DbExpressionKind.IsOf:
                case DbExpressionKind.IsOfOnly:
                {
                    // Only the trivial case: the value's own type (or, for IsOf, one of its base types).
                    var io = (DbIsOfExpression)e;
                    for (var t = io.Argument.ResultType.EdmType; t != null; t = e.ExpressionKind == DbExpressionKind.IsOf ? t.BaseType : null)
                        if (t == io.OfType.EdmType) return "TRUE";
                    throw new NotSupportedException("IS OF over a type hierarchy");
                }
                case DbExpressionKind.Treat:
                    return Scalar(((DbTreatExpression)e).Argument);
                default:
                    throw new NotSupportedException("The PostgreSQL provider stand-in does not translate " + e.ExpressionKind + ".");
            }
        }

        private string Binary(DbExpression e, string op)
        {
            var b = (DbBinaryExpression)e;
            return "(" + Scalar(b.Left) + op + Scalar(b.Right) + ")";
        }

        private string Arithmetic(DbExpression e, string op)
        {
            var a = ((DbArithmeticExpression)e).Arguments;
            return "(" + Scalar(a[0]) + op + Scalar(a[1]) + ")";
        }

        private static string And(string where, string condition) => where == null ? condition : "(" + where + " AND " + condition + ")";

        private string Constant(DbConstantExpression c)
        {
            var v = c.Value;
            if (_valuesAsParameters)
            {
                var name = "p" + _parameters.Count;
                _parameters.Add(CreateParameter(name, c.ResultType, v, ParameterDirection.Input));
                return "@" + name;
            }
            switch (Kind(c.ResultType))
            {
                case PrimitiveTypeKind.Boolean: return (bool)v ? "TRUE" : "FALSE";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "CAST(" + Convert.ToInt64(v, Inv) + " AS int2)";
                case PrimitiveTypeKind.Int32:
                    var n = Convert.ToInt32(v, Inv);
                    return n < 0 ? "(" + n.ToString(Inv) + ")" : n.ToString(Inv);
                case PrimitiveTypeKind.Int64: return "CAST(" + Convert.ToInt64(v, Inv) + " AS int8)";
                case PrimitiveTypeKind.Decimal: return "CAST(" + ((decimal)v).ToString(Inv) + " AS numeric)";
                case PrimitiveTypeKind.Double: return "CAST('" + ((double)v).ToString("R", Inv) + "' AS float8)";
                case PrimitiveTypeKind.Single: return "CAST('" + ((float)v).ToString("R", Inv) + "' AS float4)";
                case PrimitiveTypeKind.String: return "'" + ((string)v).Replace("'", "''") + "'";
                case PrimitiveTypeKind.DateTime: return "CAST('" + ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.ffffff", Inv) + "' AS timestamp)";
                case PrimitiveTypeKind.DateTimeOffset: return "CAST('" + ((DateTimeOffset)v).ToString("yyyy-MM-dd HH:mm:ss.ffffffzzz", Inv) + "' AS timestamptz)";
                case PrimitiveTypeKind.Time: return "CAST('" + ((TimeSpan)v).ToString(@"hh\:mm\:ss\.ffffff", Inv) + "' AS time)";
                case PrimitiveTypeKind.Guid: return "CAST('" + v + "' AS uuid)";
                case PrimitiveTypeKind.Binary: return "decode('" + string.Concat(((byte[])v).Select(b => b.ToString("x2"))) + "', 'hex')";
                default: throw new NotSupportedException("Constant of type " + c.ResultType);
            }
        }

        // ---------------------------------------------------------------- functions

        private string Function(DbFunctionExpression f)
        {
            var fn = f.Function;
            var a = f.Arguments.Select(Scalar).ToList();
            if (fn.NamespaceName != "Edm")
            {
                if (fn.BuiltInAttribute && fn.NiladicFunctionAttribute) return fn.StoreFunctionNameAttribute ?? fn.Name;
                return FunctionName(fn) + "(" + string.Join(", ", a) + ")";
            }
            var type = PgType(f.ResultType);
            switch (fn.Name)
            {
                // strings
                case "Contains": return "(strpos(" + a[0] + ", " + a[1] + ") > 0)";
                case "StartsWith": return "(left(" + a[0] + ", length(" + a[1] + ")) = " + a[1] + ")";
                case "EndsWith": return "(right(" + a[0] + ", length(" + a[1] + ")) = " + a[1] + ")";
                case "IndexOf": return "strpos(" + a[1] + ", " + a[0] + ")";
                case "Length": return "length(" + a[0] + ")";
                case "Substring": return "substr(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "ToLower": return "lower(" + a[0] + ")";
                case "ToUpper": return "upper(" + a[0] + ")";
                case "Trim": return "btrim(" + a[0] + ")";
                case "LTrim": return "ltrim(" + a[0] + ")";
                case "RTrim": return "rtrim(" + a[0] + ")";
                case "Replace": return "replace(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Left": return "left(" + a[0] + ", " + a[1] + ")";
                case "Right": return "right(" + a[0] + ", " + a[1] + ")";
                case "Reverse": return "reverse(" + a[0] + ")";
                // dates
                case "Year": case "Month": case "Day": case "Hour": case "Minute": case "DayOfYear":
                    return "CAST(date_part('" + (fn.Name == "DayOfYear" ? "doy" : fn.Name.ToLowerInvariant()) + "', " + a[0] + ") AS int4)";
                case "Second": return "CAST(floor(date_part('second', " + a[0] + ")) AS int4)";
                case "Millisecond": return "(CAST(floor(date_part('milliseconds', " + a[0] + ")) AS int4) % 1000)";
                case "TruncateTime": return "date_trunc('day', " + AsTimestamp(f.Arguments[0], a[0]) + ")";
                case "AddYears": return AddInterval(f, a, "1 year");
                case "AddMonths": return AddInterval(f, a, "1 month");
                case "AddDays": return AddInterval(f, a, "1 day");
                case "AddHours": return AddInterval(f, a, "1 hour");
                case "AddMinutes": return AddInterval(f, a, "1 minute");
                case "AddSeconds": return AddInterval(f, a, "1 second");
                case "AddMilliseconds": return AddInterval(f, a, "1 millisecond");
                case "DiffYears": return "CAST(date_part('year', " + a[1] + ") - date_part('year', " + a[0] + ") AS int4)";
                case "DiffMonths":
                    return "CAST((date_part('year', " + a[1] + ") - date_part('year', " + a[0] + ")) * 12 + date_part('month', " + a[1]
                        + ") - date_part('month', " + a[0] + ") AS int4)";
                case "DiffDays": return "(CAST(" + a[1] + " AS date) - CAST(" + a[0] + " AS date))";
                case "DiffHours": return DiffBoundaries(f, a, "hour", 3600);
                case "DiffMinutes": return DiffBoundaries(f, a, "minute", 60);
                case "DiffSeconds": return DiffBoundaries(f, a, "second", 1);
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "CAST(now() AT TIME ZONE 'UTC' AS timestamp)";
                case "CurrentDateTimeOffset": return "now()";
                case "CreateDateTime": return "make_timestamp(" + string.Join(", ", a) + ")";
                case "CreateTime": return "make_time(" + string.Join(", ", a) + ")";
                // maths (SQL Server rounds halves away from zero, as numeric round does)
                case "Abs": return "CAST(abs(" + a[0] + ") AS " + type + ")";
                case "Floor": return "CAST(floor(" + a[0] + ") AS " + type + ")";
                case "Ceiling": return "CAST(ceiling(" + a[0] + ") AS " + type + ")";
                case "Power": return "CAST(power(" + a[0] + ", " + a[1] + ") AS " + type + ")";
                case "Round": return "CAST(round(CAST(" + a[0] + " AS numeric)" + (a.Count > 1 ? ", " + a[1] : "") + ") AS " + type + ")";
                case "Truncate": return "CAST(trunc(CAST(" + a[0] + " AS numeric), " + a[1] + ") AS " + type + ")";
                case "BitwiseAnd": return "(" + a[0] + " & " + a[1] + ")";
                case "BitwiseOr": return "(" + a[0] + " | " + a[1] + ")";
                case "BitwiseXor": return "(" + a[0] + " # " + a[1] + ")";
                case "BitwiseNot": return "(~" + a[0] + ")";
                case "NewGuid": return "gen_random_uuid()";
                default: throw new NotSupportedException("Canonical function Edm." + fn.Name);
            }
        }

        private static string AsTimestamp(DbExpression e, string sql) =>
            Kind(e.ResultType) == PrimitiveTypeKind.DateTime ? "CAST(" + sql + " AS timestamp)" : sql;

        private static string AddInterval(DbFunctionExpression f, List<string> a, string unit) =>
            "(" + AsTimestamp(f.Arguments[0], a[0]) + " + " + a[1] + " * INTERVAL '" + unit + "')";

        // Like SQL Server's DATEDIFF: the number of unit boundaries crossed.
        private static string DiffBoundaries(DbFunctionExpression f, List<string> a, string unit, int seconds) =>
            "CAST(date_part('epoch', date_trunc('" + unit + "', " + AsTimestamp(f.Arguments[1], a[1]) + ") - date_trunc('" + unit + "', "
            + AsTimestamp(f.Arguments[0], a[0]) + ")) / " + seconds + " AS int4)";

        // ---------------------------------------------------------------- helpers

        private string NewAlias() => "t" + ++_aliases;

        /// <summary>
        /// This stub lower-cases a name before quoting it. EntityFramework6.Npgsql quotes
        /// identifiers with their case kept, so a model spelled in mixed case finds the schema's
        /// unquoted, lower-case tables here but would not with the library.
        /// </summary>
        private static string Quote(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

        private static string QuoteAlias(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        private static string TableName(EntitySetBase set)
        {
            var table = Quote(set.Table ?? set.Name);
            return string.IsNullOrEmpty(set.Schema) ? table : Quote(set.Schema) + "." + table;
        }

        private static string FunctionName(EdmFunction f)
        {
            if (f.BuiltInAttribute) return f.StoreFunctionNameAttribute ?? f.Name;
            var name = Quote(f.StoreFunctionNameAttribute ?? f.Name);
            return string.IsNullOrEmpty(f.Schema) ? name : Quote(f.Schema) + "." + name;
        }

        private static string Leaf(Row row, string name)
        {
            foreach (var kv in row)
                if (kv.Key == name) return kv.Value;
            throw new InvalidOperationException("No column " + name);
        }

        private static Row Sub(Row row, string name)
        {
            var sub = new Row();
            foreach (var kv in row)
                if (kv.Key == name) sub.Add("", kv.Value);
                else if (kv.Key.StartsWith(name + ".", StringComparison.Ordinal)) sub.Add(kv.Key.Substring(name.Length + 1), kv.Value);
            return sub;
        }

        private static Row Prefix(string name, Row row)
        {
            var prefixed = new Row();
            foreach (var kv in row)
                prefixed.Add(kv.Key.Length == 0 ? name : name + "." + kv.Key, kv.Value);
            return prefixed;
        }

        private static Row Concat(Row a, Row b)
        {
            var row = new Row();
            row.AddRange(a);
            row.AddRange(b);
            return row;
        }

        private static IEnumerable<KeyValuePair<string, TypeUsage>> Leaves(TypeUsage type)
        {
            if (IsPrimitive(type))
            {
                yield return new KeyValuePair<string, TypeUsage>("", type);
                yield break;
            }
            foreach (var p in ((StructuralType)type.EdmType).Members.OfType<EdmProperty>())
                foreach (var leaf in Leaves(p.TypeUsage))
                    yield return new KeyValuePair<string, TypeUsage>(leaf.Key.Length == 0 ? p.Name : p.Name + "." + leaf.Key, leaf.Value);
        }

        private static bool IsCollection(TypeUsage type) => type.EdmType is CollectionType;

        private static bool IsPrimitive(TypeUsage type) => type.EdmType is PrimitiveType || type.EdmType is EnumType;

        private static PrimitiveTypeKind Kind(TypeUsage type)
        {
            var t = type.EdmType is EnumType e ? e.UnderlyingType : type.EdmType;
            return ((PrimitiveType)t).PrimitiveTypeKind;
        }

        // The PostgreSQL type for a value of an EDM kind (casts, typed NULLs, function arguments).
        internal static string PgType(TypeUsage type)
        {
            switch (Kind(type))
            {
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int64: return "int8";
                case PrimitiveTypeKind.Decimal: return "numeric";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.Single: return "float4";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "time";
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.Binary: return "bytea";
                default: throw new NotSupportedException("No PostgreSQL type for " + type);
            }
        }

        private static DbParameter CreateParameter(string name, TypeUsage type, object value, ParameterDirection direction)
        {
            var p = NpgsqlFactory.Instance.CreateParameter();
            p.ParameterName = name;
            p.Direction = direction;
            p.Value = value ?? DBNull.Value;
            switch (Kind(type))
            {
                case PrimitiveTypeKind.Boolean: p.DbType = DbType.Boolean; break;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: p.DbType = DbType.Int16; break;
                case PrimitiveTypeKind.Int32: p.DbType = DbType.Int32; break;
                case PrimitiveTypeKind.Int64: p.DbType = DbType.Int64; break;
                case PrimitiveTypeKind.Decimal: p.DbType = DbType.Decimal; break;
                case PrimitiveTypeKind.Double: p.DbType = DbType.Double; break;
                case PrimitiveTypeKind.Single: p.DbType = DbType.Single; break;
                case PrimitiveTypeKind.String: p.DbType = DbType.String; break;
                case PrimitiveTypeKind.DateTime: p.DbType = DbType.DateTime; break;
                case PrimitiveTypeKind.DateTimeOffset: p.DbType = DbType.DateTimeOffset; break;
                case PrimitiveTypeKind.Time: p.DbType = DbType.Time; break;
                case PrimitiveTypeKind.Guid: p.DbType = DbType.Guid; break;
                case PrimitiveTypeKind.Binary: p.DbType = DbType.Binary; break;
            }
            return p;
        }
    }
}
